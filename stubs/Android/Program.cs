// Stand-in for the Android launcher: starts the activity marked MainLauncher as Android would.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Xamarin.Forms;

namespace VKalkulator.Droid
{
    public static class Program
    {
        /// <summary>
        /// Creates the MainLauncher activity and calls its OnCreate.
        /// </summary>
        public static Activity Launch()
        {
            // Android gives the app its folders before it starts.
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            var activityType = typeof(Program).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.PerformCreate(null);
            return activity;
        }

        public static void Main()
        {
            Launch();
            var tabs = (TabbedPage)Xamarin.Forms.Application.Current.MainPage;
            Console.WriteLine("Tabs: " + string.Join(" | ", tabs.Children.Select(c => c.Title)));
            var shown = ((NavigationPage)tabs.CurrentPage).CurrentPage;
            Console.WriteLine($"Shown: {shown.GetType().Name} ({shown.Title})");
        }
    }
}
