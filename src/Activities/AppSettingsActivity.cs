/*
 * Hosts the application settings screen. OnCreate runs the theme check before the base call,
 * inflates the layout, registers the activity as current, places an AppSettingsFragment in the
 * content frame, and wires the toolbar's navigation button to close the screen. OnActivityResult
 * forwards results to the in-app billing implementation. OpenSettingsScreen is the static way to
 * launch it.
 */
using Android.App;
using Android.Support.V4.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Plugin.InAppBilling;
using Plugin.CurrentActivity;

namespace RokuRemote.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = false)]
    class AppSettingsActivity : AppCompatActivity, View.IOnClickListener
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Runs before base.OnCreate and SetContentView, so any theme it applies takes effect
            // before the layout is inflated.
            Utilities.Helpers.IsDarkTheme(this);

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.settings_act);

            // Registers this activity with the current-activity plugin, so the billing plugin has
            // an activity to start purchase flows from.
            CrossCurrentActivity.Current.Activity = this;

            FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, new AppSettingsFragment()).Commit();

            Toolbar toolbar = (Toolbar)FindViewById(Resource.Id.toolbar);
            toolbar.Title = "Application Settings";
            toolbar.SetNavigationOnClickListener(this);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Forwarding the result lets a purchase started from this screen complete.
            InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            switch (id)
            {
                case Android.Resource.Id.Home:
                    // Up navigation returns to the parent activity declared for this one.
                    NavUtils.NavigateUpFromSameTask(this);
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        public static void OpenSettingsScreen(Context context)
        {
            var appSettings = new Intent(context, typeof(AppSettingsActivity));
            context.StartActivity(appSettings);
        }

        public void OnClick(View v)
        {
            // Only the toolbar's navigation icon registers this listener, so any click here just
            // closes the screen.
            Finish();
        }
    }
}
