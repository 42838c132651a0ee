using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    public static class TalvoraHelper
    {
        /// <summary>
        /// Returns the implementation registered in the DependencyService: the shared one, or a
        /// new one with newInstance.
        /// </summary>
        public static T GetService<T>(bool newInstance = false) where T : class
        {
            return DependencyService.Get<T>(newInstance ? DependencyFetchTarget.NewInstance : DependencyFetchTarget.GlobalInstance);
        }
    }
}
