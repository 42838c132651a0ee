// Stand-in for the Android API (Mono.Android): only the types and members that src/Droid uses,
// doing on this machine what the device would do.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute { }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
    }
}

namespace Java.Net { internal static class StandIn { } }
namespace Java.Interop { internal static class StandIn { } }

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum Permission { Denied = -1, Granted = 0 }

    public class ApplicationInfo
    {
        public string PackageName { get; set; }
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public class DisplayMetrics
    {
        public float Density { get; set; } = 1;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1 }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            return unit == ComplexUnitType.Dip ? value * metrics.Density : value;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        public const string WifiService = "wifi";
        public const string ConnectivityService = "connectivity";

        public Res.Resources Resources { get; } = new Res.Resources();
        public PM.ApplicationInfo ApplicationInfo { get; } = new PM.ApplicationInfo { PackageName = "VKalkulator.Droid" };

        public Java.IO.File CacheDir
        {
            get
            {
                var path = Path.Combine(Path.GetTempPath(), ApplicationInfo.PackageName, "cache");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case WifiService: return new Android.Net.Wifi.WifiManager();
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                default: return null;
            }
        }
    }

    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Net
{
    public class NetworkInfo
    {
        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// The device's network: connected with WiFi on, unless a test changes it.
    /// </summary>
    public class ConnectivityManager
    {
        public static bool Connected { get; set; } = true;

        public NetworkInfo ActiveNetworkInfo => Connected ? new NetworkInfo { IsConnected = true } : null;
    }
}

namespace Android.Net.Wifi
{
    public class WifiManager
    {
        public static bool WifiEnabled { get; set; } = true;

        public bool IsWifiEnabled => WifiEnabled;
    }
}

namespace Android.OS
{
    public class Bundle { }

    public enum BuildVersionCodes { M = 23, Tiramisu = 33 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at 33 in this stub, whereas Android reports the device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        /// <summary>
        /// Ends this process with exit code 0 whatever pid is given, unlike Android, which kills
        /// the process with that id.
        /// </summary>
        public static void KillProcess(int pid) => System.Environment.Exit(0);
    }

    /// <summary>
    /// The device's storage, as folders under the user's local data.
    /// </summary>
    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        public static Java.IO.File ExternalStorageDirectory =>
            new Java.IO.File(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "sdcard"));

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(Path.Combine(ExternalStorageDirectory.Path, type));
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Android.Content.Context
    {
        public static Android.Content.Context Context { get; } = new Application();
    }

    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        /// <summary>
        /// What Android does when it starts the activity.
        /// </summary>
        internal void PerformCreate(Android.OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);

        /// <summary>
        /// Permissions are granted on this device, so there is nothing to ask.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) { }
    }

    public class AlertDialog
    {
        private readonly string title;
        private readonly string message;

        private AlertDialog(string title, string message)
        {
            this.title = title;
            this.message = message;
        }

        public void Show() => Console.WriteLine($"Alert: {title}: {message}");

        public class Builder : IDisposable
        {
            private string title;
            private string message;

            public Builder(Android.Content.Context context) { }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            /// <summary>
            /// The handler is dropped in this stub, so no dialog button ever runs code, whereas
            /// Android calls it when the button is tapped.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler) => this;
            public Builder SetNegativeButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler) => this;
            public AlertDialog Create() => new AlertDialog(title, message);
            public void Dispose() { }
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>
    /// Prints the toast and keeps its text.
    /// </summary>
    public class Toast
    {
        public static string LastText { get; private set; }

        private readonly string text;

        private Toast(string text) { this.text = text; }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);

        public void Show()
        {
            LastText = text;
            Console.WriteLine("Toast: " + text);
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Always Granted in this stub, whereas Android returns whether the app actually holds the
        /// permission.
        /// </summary>
        public static int CheckSelfPermission(Android.Content.Context context, string permission) => (int)Android.Content.PM.Permission.Granted;
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        /// <summary>
        /// Does nothing in this stub, whereas Android shows the permission request and reports the
        /// answer to the activity.
        /// </summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) { }
    }
}
