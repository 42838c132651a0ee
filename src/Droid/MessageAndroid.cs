/*
 * Shows Android toast messages for the shared IMessage interface, registered by the assembly
 * attribute so Xamarin.Forms can resolve it; the two methods differ only in display length.
 */
using Android.App;
using Android.Widget;
using VKalkulator.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(VKalkulator.Droid.MessageAndroid))]
namespace VKalkulator.Droid
{
    public class MessageAndroid : IMessage
    {
        public void LongAlert(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
        }
    }
}
