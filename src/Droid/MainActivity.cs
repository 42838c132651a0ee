/*
 * Android start-up activity: it sets the Tabbar and Toolbar layouts, initialises Xamarin.Forms and
 * the OxyPlot renderer, then loads the shared App. It also stores itself in a static Context
 * property.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Xamarin.Forms.Platform.Android;
using OxyPlot.Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms.Platform.Android.AppCompat;
using VKalkulator.Views;
using OxyPlot.Xamarin.Forms.Platform;

namespace VKalkulator.Droid
{
    /// <summary>
    /// Declaring ScreenSize and Orientation changes stops Android from recreating the activity on
    /// rotation, so OnCreate does not run again.
    /// </summary>
    [Activity(Label = "Büffeln Sprit/Mischungs-Rechner", Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        public static Context Context { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            // Both layout resources must be assigned before base.OnCreate, which reads them when
            // it builds the AppCompat layout.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);
            // Every OnCreate overwrites this, so the static property refers to the most recently
            // created activity.
            Context = this;

            Xamarin.Forms.Forms.Init(this, bundle);

            PlotViewRenderer.Init();

            LoadApplication(new App());
        }
    }
}
