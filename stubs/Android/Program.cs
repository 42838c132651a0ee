// Stand-in for the Android launcher: starts the activity marked MainLauncher as Android would.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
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

        /// <summary>
        /// Launches the app and prints its tabs and the page shown; with a tab's title, the app
        /// runs for a moment, the tab is chosen and the texts of its page are printed.
        /// </summary>
        public static void Main(string[] args)
        {
            Launch();
            var tabs = (TabbedPage)Xamarin.Forms.Application.Current.MainPage;
            Console.WriteLine("Tabs: " + string.Join(" | ", tabs.Children.Select(c => c.Title)));
            if (args.Length > 0)
            {
                Thread.Sleep(2000);
                tabs.CurrentPage = tabs.Children.Single(c => c.Title == args[0]);
                Thread.Sleep(1000);
                Xamarin.Forms.Platform.Android.Platform.RunPending();
            }
            var shown = ((NavigationPage)tabs.CurrentPage).CurrentPage;
            Console.WriteLine($"Shown: {shown.GetType().Name} ({shown.Title})");
            if (args.Length > 0)
            {
                foreach (var label in shown.Descendants().OfType<Label>())
                {
                    Console.WriteLine("  " + label.Text);
                }
            }
        }
    }
}
