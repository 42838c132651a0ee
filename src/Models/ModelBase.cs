/*
 * Gives models a setter helper that raises PropertyChanged only when a property's value actually
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VKalkulator.Models
{
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged<T>(T newValue, ref T backingField,
                                            [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingField, newValue))
                return;

            // Checked after the equality test, so an unchanged value returns without error even
            // when the name is null; the compiler fills the name when called from a property.
            if (propertyName == null)
                throw new ArgumentNullException(nameof(propertyName));

            backingField = newValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
