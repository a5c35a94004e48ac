/*
 * Shows the app-wide preference screen. OnCreate copies the current Settings values into the
 * controls, and OnPause copies them back and saves, so edits are stored only when the screen is
 * paused. Widget opacity has no preference control, so it lives in a plain field that a seek-bar
 * dialog edits. AdStateManager.IsShown decides what is locked: while it is true, dark mode and the
 * onscreen widget switch are disabled and the opacity dialog is never attached. OnPause also
 * derives dependent values, turning auto-load off when the onscreen widget is hidden and
 * restarting MainActivity when dark mode changed.
 */
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using RokuRemote.Utilities;

namespace RokuRemote.Activities
{
    class AppSettingsFragment : PreferenceFragment
    {
        private SwitchPreference _hapticFeedback;
        private SwitchPreference _darkMode;
        private SwitchPreference _toggleAutoChangeButtonColor;
        private EditTextPreference _promoCode;
        private SwitchPreference _autoLoad;
        private ListPreference _widgetSize;
        private SwitchPreference _autoCloseWidget;
        private SwitchPreference _largeHsWidget;
        private SwitchPreference _showOnscreenWidget;
        private SwitchPreference _additionalCommandsAlwaysOpen;
        /// <summary>
        /// Opacity percentage, 0 to 100 when set through the dialog. It is seeded from
        /// Settings.WidgetOpacity in OnCreate and written back only in OnPause.
        /// </summary>
        private int _widgetOpacityValue;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AddPreferencesFromResource(Resource.Xml.app_settings);

            _hapticFeedback = (SwitchPreference) FindPreference("hapticFeedback");
            _darkMode = (SwitchPreference) FindPreference("darkMode");
            _toggleAutoChangeButtonColor = (SwitchPreference) FindPreference("toggleButtonColorChange");
            _promoCode = (EditTextPreference) FindPreference("proCode");
            _autoLoad = (SwitchPreference) FindPreference("autoLoad");
            _widgetSize = (ListPreference) FindPreference("widgetSize");
            _autoCloseWidget = (SwitchPreference) FindPreference("autoCloseWidget");
            _largeHsWidget = (SwitchPreference) FindPreference("largeHsWidget");
            _showOnscreenWidget = (SwitchPreference) FindPreference("showWidget");
            _additionalCommandsAlwaysOpen = (SwitchPreference) FindPreference("additionalCommandsAlwaysOpen");
            var widgetOpacity = FindPreference("widgetOpacity");

            var _proPurchase = FindPreference("proButton");

            // Selects the list entry by the numeric value of Settings.WidgetSize, so the entry
            // order in the XML must match the enum order. OnPause maps back by the entry's string
            // value instead.
            _widgetSize.SetValueIndex((int) Settings.WidgetSize);

            _widgetOpacityValue = Settings.WidgetOpacity;

            _additionalCommandsAlwaysOpen.Checked = Settings.AdditionalCommandsAlwaysOpen;

            _hapticFeedback.Summary = Settings.HapticFeedback ? "On" : "Off";
            // The summary is set from the opposite of Checked because the change event is raised
            // before the switch updates its state. A checked switch being toggled therefore gets
            // "Off".
            _hapticFeedback.PreferenceChange += (s, e) =>
            {
                if (_hapticFeedback.Checked)
                {
                    _hapticFeedback.Summary = "Off";
                }
                else
                {
                    _hapticFeedback.Summary = "On";
                }
            };

            _promoCode.Text = Settings.ProOverride;

            var support = FindPreference("support");
            // Opens an app chooser for a mail intent addressed through a mailto URI.
            support.PreferenceClick += (s, e) => {
                var uri = "mailto:support@remote.example";
                var emailIntent = new Intent(Intent.ActionSendto, Uri.Parse(uri));
                StartActivity(Intent.CreateChooser(emailIntent, "Send Email"));
            };

            var privacy = FindPreference("privacy");
            // Hands the policy page to whatever app handles ACTION_VIEW for that URI, normally a
            // browser.
            privacy.PreferenceClick += (s, e) =>
            {
                var uri = "http://remote.example/privacy_policy.html";
                var intent = new Intent(Intent.ActionView);
                intent.SetData(Uri.Parse(uri));
                StartActivity(intent);
            };

            // Locks the options for users who still see ads. Dark mode keeps its stored checked
            // state, so OnPause sees no change and never restarts the app from here.
            if (AdStateManager.IsShown)
            {
                _showOnscreenWidget.Enabled = false;

                _darkMode.Summary = "This feature is only available to Pro users!";
                _darkMode.Enabled = false;
                widgetOpacity.Summary = "Set how transparent you want the widget to be. This feature is only available to Pro users!";
            }
            else
            {
                _showOnscreenWidget.Enabled = true;

                _darkMode.Summary = Settings.DarkMode ? "On" : "Off";
                _darkMode.Enabled = true;
                // Same pattern as the haptic switch: the summary names the state being switched
                // to.
                _darkMode.PreferenceChange += (s, e) =>
                {
                    if (_darkMode.Checked)
                    {
                        _darkMode.Summary = "Off";
                    }
                    else
                    {
                        _darkMode.Summary = "On";
                    }
                };

                widgetOpacity.Summary = $"Set how transparent you want the widget to be. The lower the value, the more transparent. Currently set at {_widgetOpacityValue}%";

                // The dialog edits only _widgetOpacityValue and the summary. Nothing is persisted
                // until OnPause.
                widgetOpacity.PreferenceClick += (s, e) =>
                {
                    var adb = new AlertDialog.Builder(Context);
                    adb.SetTitle("Widget Opacity");
                    adb.SetMessage("Set how transparent you want the widget to be. The lower the value, the more transparent.");
                    var seek = new SeekBar(Context);
                    seek.Min = 0;
                    seek.Max = 100;
                    // Starts the bar at the last chosen value, so reopening the dialog shows the
                    // pending choice even before it is saved.
                    seek.Progress = _widgetOpacityValue;
                    
                    adb.SetView(seek);

                    adb.SetPositiveButton("Save", (ss, ee) =>
                    {
                        // Only Save copies the bar's position. Cancel leaves the field as it was,
                        // for example 80 stays 80 after the bar is dragged to 30 and cancelled.
                        _widgetOpacityValue = seek.Progress;
                        widgetOpacity.Summary = $"Set how transparent you want the widget to be. The lower the value, the more transparent. Currently set at {_widgetOpacityValue}%";
                    });
                    adb.SetNegativeButton("Cancel", (ss, ee) => { });
                    adb.Show();
                };
            }


            // Logs an analytics event tagged with this screen as its source, then opens the
            // purchase screen.
            _proPurchase.PreferenceClick += (s, e) =>
            {
                var bundle = new Bundle();
                bundle.PutString("source", "App settings");
                Helpers.GetFirebaseAnalytics(Activity).LogEvent("payment_activity", bundle);
                ProPurchaseActivity.OpenActivity(Activity);
            };

            // The button stays enabled in both branches; only the summary text depends on whether
            // ads are shown.
            if (AdStateManager.IsShown)
            {
                _proPurchase.Enabled = true;
                _proPurchase.Summary = "Unlock all the cool features for a one time purchase of $3.99!";
            }
            else
            {
                _proPurchase.Enabled = true;
                _proPurchase.Summary = "You're already purchased Pro! Thank you for your support!";
            }

            var about = FindPreference("about");
            about.Summary = "Created by: Jane Doe \u00A92021\nVersion: 2.2.0";

            // Checked states are applied last, after all the handlers and enabled states have been
            // set up.
            _hapticFeedback.Checked = Settings.HapticFeedback;
            _darkMode.Checked = Settings.DarkMode;
            _autoCloseWidget.Checked = Settings.AutoCloseWidget;
            _toggleAutoChangeButtonColor.Checked = Settings.AutoColorChangeButtons;
            _autoLoad.Checked = Settings.AutoLoad;
            _largeHsWidget.Checked = Settings.LargeHsWidget;
            _showOnscreenWidget.Checked = Settings.ShowOnscreenWidget;
        }

        /// <summary>
        /// Writes every control back to Settings. The dependent values are derived afterwards so
        /// they override what the controls say.
        /// </summary>
        public override void OnPause()
        {
            Settings.HapticFeedback = _hapticFeedback.Checked;
            Settings.AutoColorChangeButtons = _toggleAutoChangeButtonColor.Checked;
            // Set to true on every pause regardless of any control on this screen.
            Settings.WeakInternet = true;
            Settings.AutoLoad = _autoLoad.Checked;
            Settings.AutoCloseWidget = _autoCloseWidget.Checked;
            Settings.WidgetOpacity = _widgetOpacityValue;
            Settings.LargeHsWidget = _largeHsWidget.Checked;
            Settings.ShowOnscreenWidget = _showOnscreenWidget.Checked;
            Settings.AdditionalCommandsAlwaysOpen = _additionalCommandsAlwaysOpen.Checked;

            // Auto-load depends on the onscreen widget. With auto-load checked and the widget
            // switch off, the stored AutoLoad becomes false even though its switch still shows
            // checked.
            if(!Settings.ShowOnscreenWidget)
            {
                Settings.AutoLoad = false;
            }

            // Compared against the stored value before it is overwritten. On a change,
            // MainActivity is started as a new task stack, so the screens are rebuilt and can pick
            // up the new theme.
            if (Settings.DarkMode != _darkMode.Checked)
            {
                Settings.DarkMode = _darkMode.Checked;
                TaskStackBuilder.Create(Activity)
                    .AddNextIntent(new Intent(Activity, typeof(MainActivity)))
                    .StartActivities();
            }

            // Maps the entry string back to the enum. Any other value, including null, falls
            // through to Large.
            if (_widgetSize.Value == "Small")
            {
                Settings.WidgetSize = WidgetSize.Small;
            }
            else if (_widgetSize.Value == "Normal")
            {
                Settings.WidgetSize = WidgetSize.Normal;
            }
            else
            {
                Settings.WidgetSize = WidgetSize.Large;
            }

            // Settings are saved before base.OnPause and again after it.
            Settings.SaveAllSettings(Activity);

            base.OnPause();

            Settings.SaveAllSettings(Activity);
        }
    }
}
