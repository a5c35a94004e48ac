/*
 * Hosts the sleep-timer settings screen and passes the choices back to the caller through a static
 * callback. OpenSettingsScreen must be called first: it stores the callback and the current timer
 * state in static properties, then starts the activity. The fragment reads that state in OnCreate
 * to preselect the duration and action lists. When the fragment pauses, it turns the selected list
 * strings into seconds and a RemoteButton and invokes the callback with a new TimerReturnPackage.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using RokuRemote.Utilities;
using System;
using static Android.Views.View;

namespace RokuRemote.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = false)]
    class TimerPreferenceActivity : AppCompatActivity, IOnClickListener
    {
        /// <summary>
        /// Callback supplied by OpenSettingsScreen and invoked from the fragment's OnPause, which
        /// ignores its bool result. It stays set until the next OpenSettingsScreen call.
        /// </summary>
        public static Func<TimerReturnPackage, bool> Action { get; private set; }

        /// <summary>
        /// Timer state passed in by the caller, or null when none was given. The fragment uses it
        /// to preselect values and to keep the remaining Time.
        /// </summary>
        public static TimerReturnPackage Package { get; private set; }

        public void OnClick(View v)
        {
            Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Handles the action-bar Up item; other items fall through to the base class.
                    NavUtils.NavigateUpFromSameTask(this);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public static void OpenSettingsScreen(Context context, Func<TimerReturnPackage, bool> action, TimerReturnPackage package)
        {
            Action = action;
            Package = package;
            var i = new Intent(context, typeof(TimerPreferenceActivity));
            // NewTask lets the activity start from a context that is not an Activity, such as a
            // service, which Android otherwise refuses.
            i.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(i);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Helpers.IsDarkTheme(this);

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_preferences);
            FragmentManager.BeginTransaction()
                           .Replace(Resource.Id.content, new TimerPreferenceFragment())
                           .Commit();

            var toolbar = (Toolbar)FindViewById(Resource.Id.toolbar);
            toolbar.Title = "Sleep Timer Settings";
            toolbar.SetNavigationOnClickListener(this);
        }
    }

    internal class TimerPreferenceFragment : PreferenceFragment
    {
        private SwitchPreference _onoff;
        private ListPreference _sleepTime;
        private ListPreference _action;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AddPreferencesFromResource(Resource.Xml.sleep_timer);

            _onoff = (SwitchPreference)FindPreference("timerSwitch");
            _sleepTime = (ListPreference)FindPreference("timeSelector");
            _action = (ListPreference)FindPreference("actionSelector");

            // PreferenceChange fires before the switch's value updates, so Checked still holds the
            // old state: checked here means the user is turning the switch off.
            _onoff.PreferenceChange += (s, e) =>
            {
                if (_onoff.Checked) _onoff.Summary = "Off";
                else _onoff.Summary = "On";
            };

            if (TimerPreferenceActivity.Package != null)
            {
                var i = 0;
                // TimeMax is in seconds, so dividing by 60 gives minutes, which are mapped to a
                // list index. For example, 1800 / 60 = 30 selects index 3. A value not listed
                // leaves index 0.
                switch (TimerPreferenceActivity.Package.TimeMax / 60)
                {
                    case 5:
                        i = 0;
                        break;
                    case 10:
                        i = 1;
                        break;
                    case 15:
                        i = 2;
                        break;
                    case 30:
                        i = 3;
                        break;
                    case 45:
                        i = 4;
                        break;
                    case 60:
                        i = 5;
                        break;
                    case 120:
                        i = 6;
                        break;
                    case 180:
                        i = 7;
                        break;
                    case 240:
                        i = 8;
                        break;
                }
                _sleepTime.SetValueIndex(i);
                // The summary shows the remaining whole minutes by integer division; for example,
                // a Time of 125 gives "2 Minutes remaining...".
                _onoff.Summary = $"{TimerPreferenceActivity.Package.Time / 60} Minutes remaining...";

                var actionIndex = 0;
                // The index order here is Home, Power, Select, Back, Play; any other button falls
                // back to index 0.
                switch (TimerPreferenceActivity.Package.Action)
                {
                    case RemoteButton.Home:
                        actionIndex = 0;
                        break;
                    case RemoteButton.Power:
                        actionIndex = 1;
                        break;
                    case RemoteButton.Select:
                        actionIndex = 2;
                        break;
                    case RemoteButton.Back:
                        actionIndex = 3;
                        break;
                    case RemoteButton.Play:
                        actionIndex = 4;
                        break;
                }

                _action.SetValueIndex(actionIndex);
            }
        }

        public override void OnPause()
        {
            var time = 0;

            // The list value is a label such as "30 Minutes". An unrecognised or null value leaves
            // time at 0, which makes TimeMax 0.
            switch (_sleepTime.Value)
            {
                case "5 Minutes":
                    time = 5;
                    break;
                case "10 Minutes":
                    time = 10;
                    break;
                case "15 Minutes":
                    time = 15;
                    break;
                case "30 Minutes":
                    time = 30;
                    break;
                case "45 Minutes":
                    time = 45;
                    break;
                case "60 Minutes":
                    time = 60;
                    break;
                case "120 Minutes":
                    time = 120;
                    break;
                case "180 Minutes":
                    time = 180;
                    break;
                case "240 Minutes":
                    time = 240;
                    break;
            }

            var action = RemoteButton.Home;

            // An unmatched action label keeps the Home default.
            switch (_action.Value)
            {
                case "Home":
                    action = RemoteButton.Home;
                    break;
                case "Select":
                    action = RemoteButton.Select;
                    break;
                case "Back":
                    action = RemoteButton.Back;
                    break;
                case "Play/Pause":
                    action = RemoteButton.Play;
                    break;
                case "Power":
                    action = RemoteButton.Power;
                    break;
            }

            // When a Package was supplied, Time keeps the caller's remaining seconds. Without one,
            // Time starts at the full duration; for example, "45 Minutes" gives 2700. Nothing is
            // sent if no callback was set.
            TimerPreferenceActivity.Action?.Invoke(new TimerReturnPackage
            {
                OnOffSwitch = _onoff.Checked,
                Time = TimerPreferenceActivity.Package == null ? time * 60 : TimerPreferenceActivity.Package.Time,
                TimeMax = time * 60,
                Action = action
            });

            base.OnPause();
        }
    }

    /// <summary>
    /// Timer state exchanged with the caller: Time is the remaining seconds and TimeMax is the full
    /// duration in seconds.
    /// </summary>
    internal class TimerReturnPackage
    {
        public bool OnOffSwitch { get; set; }
        public int Time { get; set; }
        public int TimeMax { get; set; }
        public RemoteButton Action { get; set; }
    }
}
