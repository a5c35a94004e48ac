/*
 * Hosts the device settings screen. OpenSettingsScreen stores the remote to edit in a static field
 * and then starts this activity. The activity places a DeviceSettingsFragment in its layout, and
 * that fragment reads the same static field. So OpenSettingsScreen, or some other code that sets
 * Remote, must run before the activity is created. The toolbar's navigation button closes the
 * screen through OnClick.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using RokuRemote;
using RokuRemote.Roku;
using RokuRemote.Roku.Client;
using RokuRemote.Services.Floating;
using RokuRemote.Sql;
using RokuRemote.Utilities;
using RokuRemote.Recyclers.Channels;
using Android.Support.V7.Widget;
using Button = Android.Widget.Button;

namespace RokuRemote.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = false)]
    internal class DeviceSettingsActivity : AppCompatActivity, View.IOnClickListener
    {
        /// <summary>
        /// Shared with DeviceSettingsFragment, which reads it in both OnCreate and SaveSettings. In
        /// this file it is only assigned by OpenSettingsScreen.
        /// </summary>
        public static RokuRemote.Roku.RokuRemote Remote;
        /// <summary>
        /// True when opened from a calling screen and false when fromService is set; this file does
        /// not read it.
        /// </summary>
        public static bool HasMainScreen;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Helpers.IsDarkTheme(this);
         
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_settings);

            // The fragment fills the placeholderFragment container and depends on Remote already
            // being set.
            FragmentManager.BeginTransaction()
                .Replace(Resource.Id.placeholderFragment, new DeviceSettingsFragment()).Commit();

            var toolbar = (Android.Support.V7.Widget.Toolbar)FindViewById(Resource.Id.rcToolbar);
            toolbar.Title = "Device Settings";
            // A navigation tap goes to OnClick, which finishes the activity instead of navigating
            // up.
            toolbar.SetNavigationOnClickListener(this);

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // The Home item is the action bar's up button, which returns to the parent activity
            // within the same task.
            if (id == Android.Resource.Id.Home)
            {
                NavUtils.NavigateUpFromSameTask(this);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public static void OpenSettingsScreen(Context context, RokuRemote.Roku.RokuRemote remote, bool fromService = false)
        {
            Remote = remote;
            var intent = new Intent(context, typeof(DeviceSettingsActivity));
            // Starts as true and is cleared only on the service path below.
            HasMainScreen = true;

            if (fromService)
            {
                // A context that is not an activity, such as a service, needs NewTask to start an
                // activity.
                intent.AddFlags(ActivityFlags.NewTask);
                HasMainScreen = false;
            }

            context.StartActivity(intent);

        }

        public void OnClick(View v)
        {
            Finish();
        }

    }
}
