/*
 * Shows preferences for one device: its nickname, read-only details, saved channels and five
 * notification actions, all loaded from DeviceSettingsActivity.Remote. A popup lets the user edit
 * the channel list. When the popup is dismissed, its listener copies the result into _savedList.
 * Each OnPause runs SaveSettings, which writes the device back through SQLite or deletes its row
 * if the delete preference was clicked. It also keeps the floating widget service in step with the
 * change.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Timers;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Preferences;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using RokuRemote;
using RokuRemote.Recyclers.Channels;
using RokuRemote.Roku;
using RokuRemote.Roku.Client;
using RokuRemote.Services.Floating;
using RokuRemote.Sql;
using RokuRemote.Utilities;
using SQLite;
using GridLayoutManager = Android.Support.V7.Widget.GridLayoutManager;
using Helpers = RokuRemote.Utilities.Helpers;
using View = Android.Views.View;

namespace RokuRemote.Activities
{
    class DeviceSettingsFragment : PreferenceFragment
    {
        private EditTextPreference _nickName;

        /// <summary>
        /// Working list of saved apps. It is replaced when the channel popup closes and is written
        /// to the remote in SaveSettings.
        /// </summary>
        public List<string> _savedList;
        /// <summary>
        /// Set by the delete preference; it switches SaveSettings from updating the device to
        /// deleting it.
        /// </summary>
        private bool _isDeleted = false;

        /// <summary>
        /// The five pickers, keyed notif1 to notif5, map to the device's Action1 to Action5.
        /// </summary>
        private ListPreference _action1;
        private ListPreference _action2;
        private ListPreference _action3;
        private ListPreference _action4;
        private ListPreference _action5;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without a remote no preferences are loaded, so _action1 stays null and SaveSettings
            // returns early on pause.
            if (DeviceSettingsActivity.Remote == null)
            {
                Activity.Finish();
                return;
            }

            AddPreferencesFromResource(Resource.Xml.device_settings);

            _nickName = (EditTextPreference)FindPreference("setNick");
            Preference channelPreference = FindPreference("savedChannels");
            Preference deleteDevice = FindPreference("deleteDevice");
            Preference detailsPreference = FindPreference("deviceDetails");

            _action1 = (ListPreference)FindPreference("notif1");
            _action2 = (ListPreference)FindPreference("notif2");
            _action3 = (ListPreference)FindPreference("notif3");
            _action4 = (ListPreference)FindPreference("notif4");
            _action5 = (ListPreference)FindPreference("notif5");

            RokuDevice device = DeviceSettingsActivity.Remote.GetDevice();

            _nickName.Summary = device.NickName;

            detailsPreference.Summary = "Model: " + device.ModelName +
                                        "\n" +
                                        "Serial: " + device.SerialNumber +
                                        "\n" +
                                        "IP Address: " + device.Endpoint;

            _nickName.Text = device.NickName;
            // Only the summary is updated here; SaveSettings reads the preference's Text.
            _nickName.PreferenceChange += (s, e) => { _nickName.Summary = (string) e.NewValue; };

            _savedList = device.SavedApps;
            channelPreference.PreferenceClick += (s, e) => { ChannelButtonOnClick(s,e);};

            deleteDevice.PreferenceClick += (s, e) =>
            {
                // Finishing leads to OnPause, where SaveSettings sees this flag and deletes the
                // device instead of updating it.
                _isDeleted = true;
                Activity.Finish();
            };

            Helpers.IsDeviceOldVersion(device);

            // The same names serve as both entries and entry values, so each Value is a name that
            // SaveSettings turns back into a button with StringToRemoteButton.
            List<string> actions = RemoteButtonArrayObj.NamesFromList(Helpers.RemoteButtonArray);

            _action1.SetEntries(actions.ToArray());
            _action1.SetEntryValues(actions.ToArray());
            _action2.SetEntries(actions.ToArray());
            _action2.SetEntryValues(actions.ToArray());
            _action3.SetEntries(actions.ToArray());
            _action3.SetEntryValues(actions.ToArray());
            _action4.SetEntries(actions.ToArray());
            _action4.SetEntryValues(actions.ToArray());
            _action5.SetEntries(actions.ToArray());
            _action5.SetEntryValues(actions.ToArray());

            // The current action's ToString text is used as the selected value, so it has to match
            // one of the names above.
            _action1.Value = device.Action1.ToString();
            _action2.Value = device.Action2.ToString();
            _action3.Value = device.Action3.ToString();
            _action4.Value = device.Action4.ToString();
            _action5.Value = device.Action5.ToString();

        }

        private void ChannelButtonOnClick(object sender, System.EventArgs e)
        {
            var rootV = View.RootView;

            var inf = (LayoutInflater) Context.GetSystemService(Context.LayoutInflaterService);
            View popupView = inf.Inflate(Resource.Layout.recycle_channels_popup, null);
            popupView.SetBackgroundResource(Settings.DarkMode
                ? Android.Resource.Drawable.DialogHoloDarkFrame
                : Android.Resource.Drawable.DialogHoloLightFrame);

            int width = ViewGroup.LayoutParams.WrapContent;
            int height = ViewGroup.LayoutParams.WrapContent;
            bool focusable = true;
            // The popup is created focusable and shown at the centre of the root view.
            var popupWindow = new PopupWindow(popupView, width, height, focusable);
            popupWindow.ShowAtLocation(rootV, GravityFlags.Center, 0, 0);

            ChannelsAdapter adapter =
                new ChannelsAdapter(DeviceSettingsActivity.Remote.GetDevice(), Activity);

            // Every way of closing the popup, including the Done button, runs this listener, which
            // copies the adapter's selection back.
            popupWindow.SetOnDismissListener(new DismissChannelList(DeviceSettingsActivity.Remote.GetDevice(),
                adapter, this));

            Button doneButton = popupView.FindViewById<Button>(Resource.Id.doneButton);
            doneButton.Click += (a, b) => { popupWindow.Dismiss(); };

            RecyclerView rv = (RecyclerView)popupView.FindViewById(Resource.Id.RecyclerView1);
            // Channels are laid out in a three-column grid.
            rv.SetLayoutManager(new GridLayoutManager(Context, 3));
            rv.SetAdapter(adapter);
        }



        /// <summary>
        /// Saving on every pause writes the edits whenever the user leaves, with no save button
        /// needed.
        /// </summary>
        public override void OnPause()
        {
            SaveSettings();
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        private void SaveSettings()
        {
            RokuRemote.Roku.RokuRemote remote = DeviceSettingsActivity.Remote;
            // A null _action1 means OnCreate returned before loading the preferences.
            if (remote == null || _action1 == null)
                return;

            SQLiteConnection connection = SqlManager.Instance.Connection();

            if (!_isDeleted)
            {
                remote.GetDevice().Action1 = Helpers.StringToRemoteButton(_action1.Value);
                remote.GetDevice().Action2 = Helpers.StringToRemoteButton(_action2.Value);
                remote.GetDevice().Action3 = Helpers.StringToRemoteButton(_action3.Value);
                remote.GetDevice().Action4 = Helpers.StringToRemoteButton(_action4.Value);
                remote.GetDevice().Action5 = Helpers.StringToRemoteButton(_action5.Value);

                remote.SetSavedApps(_savedList);

                // An empty nickname falls back to the device's model name.
                remote.GetDevice().NickName = _nickName.Text == "" ? remote.GetDevice().ModelName : _nickName.Text;

                // Action, channel and nickname changes all reach the database through this single
                // update.
                connection.Update(remote.GetDevice());

                // The floating widget is refreshed only when its service holds a remote.
                if (FloatingWidgetService._remote != null)
                    FloatingWidgetService.ResetDevice(remote);
            }
            else
            {
                // On the delete path the row is removed, and a running floating widget service is
                // stopped.
                connection.Delete(remote.GetDevice());

                if (FloatingWidgetService._remote != null)
                    FloatingWidgetService.StopService(Activity);
            }

        }

        /// <summary>
        /// Popup dismiss listener. OnDismiss stores adapter.Save() in the device's SavedApps and
        /// points the fragment's _savedList at that same list, so the next SaveSettings writes it
        /// out.
        /// </summary>
        private class DismissChannelList : Java.Lang.Object, PopupWindow.IOnDismissListener
        {
            readonly RokuRemote.Roku.Client.RokuDevice _remote;
            readonly ChannelsAdapter _adapter;
            readonly DeviceSettingsFragment _fragment;
            public DismissChannelList(RokuRemote.Roku.Client.RokuDevice remote, ChannelsAdapter adapter, DeviceSettingsFragment fragment)
            {
                this._remote = remote;
                this._adapter = adapter;
                _fragment = fragment;
            }

            public void OnDismiss()
            {
                _remote.SavedApps = _adapter.Save();
                _fragment._savedList = _remote.SavedApps;
            }
        }
    }
}
