using System;
using System.IO;
using System.Linq;
using Android.Widget;
using VKalkulator.Droid;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VKalkulator.Tests
{
    /// <summary>
    /// Launches the app through the Android stand-in as the launcher does, with the app's data
    /// in a folder of its own.
    /// </summary>
    static class TestDevice
    {
        static TestDevice()
        {
            var home = Path.Combine(Path.GetTempPath(), "vkalkulator-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, "data"));
        }

        public static string Home => Environment.GetEnvironmentVariable("HOME");

        /// <summary>
        /// Deletes the saved entries of one kind.
        /// </summary>
        public static void DeleteAll<T>() => AppDatabase.Database.DeleteAll<T>();

        /// <summary>
        /// Starts the app; the pages of an earlier launch are collected first, so that their
        /// view models no longer get messages.
        /// </summary>
        public static TabbedPage Launch()
        {
            Application.Current = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Forms.AlertAnswer = true;
            Program.Launch();
            return (TabbedPage)Application.Current.MainPage;
        }

        /// <summary>
        /// Chooses the tab, as a user does, and returns its page.
        /// </summary>
        public static T Tab<T>(TabbedPage tabs, int index) where T : Page
        {
            tabs.CurrentPage = tabs.Children[index];
            return (T)((NavigationPage)tabs.CurrentPage).CurrentPage;
        }

        public static string LastToast => Toast.LastText;

        public static void Click(Element root, string text) =>
            root.Descendants().OfType<Button>().Single(b => b.Text == text).SendClicked();

        public static void Tap(View view) =>
            view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);
    }
}
