using Android.App;
using Android.Content;

namespace RokuRemote.Utilities
{
    /// <summary>
    /// Dialogs that ask the user for a system permission.
    /// </summary>
    class PermissionsAlertFactory
    {
        /// <summary>
        /// Asks for the draw-over-other-apps permission the floating remote needs; the positive
        /// button opens the system screen that grants it for this package.
        /// </summary>
        public void Overlay(Context context)
        {
            var builder = new AlertDialog.Builder(context);
            builder.SetTitle("Permission needed");
            builder.SetMessage("The floating remote is drawn over other apps. Please allow this app to draw over other apps, then tap your device again.");
            builder.SetPositiveButton("Allow", (s, e) =>
            {
                var intent = new Intent(Android.Provider.Settings.ActionManageOverlayPermission,
                    Android.Net.Uri.Parse("package:" + context.PackageName));
                context.StartActivity(intent);
            });
            builder.SetNegativeButton("Not Now", (s, e) => { });
            builder.Show();
        }
    }
}
