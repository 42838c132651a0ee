/*
 * Requests the external storage write permission at runtime and routes Android's answer back to
 * the waiting caller. Both request paths store a granted action and a denied action in static
 * fields. The activity must forward its permission result to OnRequestPermissionsResult, which
 * runs one of the two actions and then clears both. CurrentActivity must be set before any
 * request, because every check, request and dialog uses it. Below Android M the permission counts
 * as granted without asking.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using VKalkulator.WeitereApps;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Activity = Android.App.Activity;
using Application = Android.App.Application;

namespace VKalkulator.Droid
{
    public class PermissionHandler
    {
        /// <summary>
        /// Used by the async path. The callback-style path sets it to null when a request starts.
        /// </summary>
        static TaskCompletionSource<bool> tcsRequestPermissionResult;
        /// <summary>
        /// Both paths use this same request code, and OnRequestPermissionsResult does not check it.
        /// The stored actions therefore belong to whichever request started last.
        /// </summary>
        const int MY_PERMISSIONS_REQUEST_WRITE_EXTERNAL_STORAGE = 1;
        private static Action TrueAction;
        private static Action FalseAction;

        public static Activity CurrentActivity = null;


        /// <summary>
        /// On denial, a dialog shows falseMessage with two buttons. One asks again by calling this
        /// method with the same arguments; the other kills the app's process.
        /// </summary>
        public static void RequestPermissionForAppStart(Action permissionGrandedAction, string falseMessage)
        {
            Action falseAction = () =>
            {
                Android.App.AlertDialog dialog;
                using (var dialogBuilder = new Android.App.AlertDialog.Builder(CurrentActivity))
                {
                    dialogBuilder.SetTitle("Zugriffsrechte");
                    dialogBuilder.SetMessage(falseMessage);
                    dialogBuilder.SetPositiveButton("Ok", (senderAlert, args) =>
                    {
                        RequestPermissionForAppStart(permissionGrandedAction, falseMessage);
                    });

                    dialogBuilder.SetNegativeButton("App Beenden", (senderAlert, args) =>
                    {
                        Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    });

                    dialog = dialogBuilder.Create();
                }
                dialog.Show();
            };


            CheckExternalStoragePermission(permissionGrandedAction, falseAction);

        }

        private static void CheckExternalStoragePermission(Action trueAction, Action falseAction)
        {
            TrueAction = trueAction;
            FalseAction = falseAction;


            tcsRequestPermissionResult = null;

            // Before Android M, permissions are granted at install time, so the granted action
            // runs at once and the stored actions are cleared.
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {

                trueAction?.Invoke();
                ResetActions();
                return;
            }

            if (ContextCompat.CheckSelfPermission(CurrentActivity, Manifest.Permission.WriteExternalStorage) != (int)Permission.Granted)
            {
                // AppCompat activities go through ActivityCompat. Other activities call the
                // framework method directly, which exists from API 23 on, as the version check
                // above ensures.
                if (CurrentActivity is FormsAppCompatActivity)
                {
                    ActivityCompat.RequestPermissions(CurrentActivity, new String[] { Manifest.Permission.WriteExternalStorage },
                    MY_PERMISSIONS_REQUEST_WRITE_EXTERNAL_STORAGE);
                }
                else
                {
                    CurrentActivity.RequestPermissions(new String[] { Manifest.Permission.WriteExternalStorage },
                    MY_PERMISSIONS_REQUEST_WRITE_EXTERNAL_STORAGE);
                }
            }
            else
            {
                // The permission is already held, so the action runs synchronously and both fields
                // are cleared. A later result callback then finds nothing to run.
                trueAction?.Invoke();
                ResetActions();
            }
        }

        private static void ResetActions()
        {
            TrueAction = null;
            FalseAction = null;
        }

        /// <summary>
        /// This is an instance method, but it reads the static CurrentActivity and shares the
        /// static action fields with the callback path.
        /// </summary>
        public async Task<bool> CheckExternalStoragePermissionAsync()
        {
            return await CheckPermissionAsync(Manifest.Permission.WriteExternalStorage, MY_PERMISSIONS_REQUEST_WRITE_EXTERNAL_STORAGE, CurrentActivity);
        }

        private async Task<bool> CheckPermissionAsync(string permission, int requestCode, Activity activity)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                return true;
                // granted
            }

            if (ContextCompat.CheckSelfPermission(activity, permission) != (int)Permission.Granted)
            {
                // A new completion source is made for each request. The actions read the static
                // field when they run, so they complete whichever source is current when the
                // result arrives.
                tcsRequestPermissionResult = new TaskCompletionSource<bool>();
                TrueAction = () =>
                {
                    tcsRequestPermissionResult.SetResult(true);
                };
                FalseAction = () =>
                {
                    tcsRequestPermissionResult.SetResult(false);
                };

                if (activity is FormsAppCompatActivity)
                {
                    ActivityCompat.RequestPermissions(activity, new String[] { permission }, requestCode);
                }
                else
                {
                    activity.RequestPermissions(new String[] { permission }, requestCode);
                }

                // The await finishes only once OnRequestPermissionsResult runs one of the stored
                // actions; until the activity forwards the result, it stays pending.
                return await tcsRequestPermissionResult.Task;
            }
            else
            {
                return true;
            }
        }



        /// <summary>
        /// Must be forwarded from the activity's result callback. It reads only the first grant
        /// result; an interrupted request, with no results, counts as denied.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                TrueAction?.Invoke();
            }
            else
            {
                FalseAction?.Invoke();
            }
            // Clearing after either branch means a duplicate or late result invokes nothing.
            ResetActions();
        }

    }
}
