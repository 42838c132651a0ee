using Xamarin.Forms;
using System.Runtime.CompilerServices;
using System;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Image with Builder Pattern style constructor calls
    /// </summary>
    public class TalvoraImage : Image
    {
        /// <summary>
        /// Empty handler; it is attached only so that parent size changes are subscribed.
        /// </summary>
        void TalvoraImage_SizeChanged(object sender, EventArgs e)
        {
        }

        protected override void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // This throws when the parent is not a View; after removal the parent is null and
            // nothing is subscribed.
            if (propertyName == "Parent" && base.Parent != null)
            {
                ((View)base.Parent).SizeChanged += TalvoraImage_SizeChanged;
            }
        }
    }
}
