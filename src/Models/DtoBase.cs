/*
 * Base for change-notifying data objects: RaisePropertyChanged stores a value and raises
 * PropertyChanged only when it differs, while Copy and CopyTo duplicate objects by reflecting over
 * their runtime properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace VKalkulator.Models
{
    public abstract class DtoBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The compiler fills propertyName with the calling member's name; an equal value leaves
        /// the field untouched and raises no event.
        /// </summary>
        public void RaisePropertyChanged<T>(T newValue, ref T backingField,
                                           [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingField, newValue))
                return;

            backingField = newValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public DtoBase Copy()
        {
            // The runtime type needs a public parameterless constructor, and reference-typed
            // property values end up shared by both objects.
            var target = (DtoBase)Activator.CreateInstance(GetType());

            var properties = GetType().GetRuntimeProperties();
            foreach (var property in properties)
                property.SetValue(target, property.GetValue(this));

            return target;
        }

        public static void CopyTo<T>(T source, T target) where T : DtoBase
        {
            // Only properties of the static type T are copied, so extra properties of a derived
            // runtime type are left out.
            var properties = typeof(T).GetRuntimeProperties();
            foreach (var property in properties)
                property.SetValue(target, property.GetValue(source));
        }
    }
}
