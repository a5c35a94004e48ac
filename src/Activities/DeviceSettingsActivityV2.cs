/*
 * Edits one Roku device record: its nickname, favorite channels and five notification action
 * buttons, then updates or deletes that record in the SQL database. OpenSettingsScreen must run
 * first, since it stores the remote and its device in static fields that OnCreate and every later
 * method read. The popups change Device only in memory. Those changes are persisted by
 * SaveSettings, which the back press, the toolbar navigation button, the delete button and the
 * premium button each call before the screen closes. When the floating widget service holds a
 * remote, saving resets that service with the remote and deleting stops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using RokuRemote.Recyclers.Channels;
using RokuRemote.Roku.Client;
using RokuRemote.Services.Floating;
using RokuRemote.Sql;
using RokuRemote.Utilities;

namespace RokuRemote.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = false)]
    class DeviceSettingsActivityV2 : AppCompatActivity, View.IOnClickListener
    {
        /// <summary>
        /// Static so that OpenSettingsScreen can hand the device over before the activity exists.
        /// All instances share these fields, and the last call wins.
        /// </summary>
        private static RokuDevice Device;
        private static Roku.RokuRemote Remote;
        /// <summary>
        /// True when the screen was opened from another activity, false when it was opened from the
        /// service with a new task.
        /// </summary>
        public static bool HasMainScreen;

        private EditText _displayName;

        private View _noFavoriteMessage;
        private RecyclerView _favoriteGrid;
        private Button _setFavorites;

        private ImageButton _action1;
        private ImageButton _action2;
        private ImageButton _action3;
        private ImageButton _action4;
        private ImageButton _action5;

        private FloatingActionButton _deleteFab;

        private TextView _deviceInfo;

        private Button _premiumBtn;
        private bool _isDeleted;

        /// <summary>
        /// Working favorites list. SaveSettings writes it into Device.SavedApps, so
        /// DismissChannelList must keep it in step with the channel popup's result.
        /// </summary>
        public List<string> _savedList;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Helpers.IsDarkTheme(this);

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_device_settings_v2);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // The toolbar's navigation click is routed to this activity's OnClick, which saves and
            // finishes.
            toolbar.SetNavigationOnClickListener(this);

            PopulateForm();
        }

        private void PopulateForm()
        {
            _savedList = Device.SavedApps;
            // Must run before any view field is used below.
            AssignElementFields();

            _displayName.Text = Device.NickName;

            // A null or empty favorites list shows the message and hides the grid. Otherwise the
            // grid is shown and the message hidden.
            _noFavoriteMessage.Visibility =
                Device.SavedApps == null || Device.SavedApps.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

            _favoriteGrid.Visibility =
                _noFavoriteMessage.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;

            _deviceInfo.Text = $"Model: {Device.ModelName}\nSerial: {Device.SerialNumber}\nIP Address: {Device.Endpoint}";

            // Sets the flag first so that SaveSettings deletes the record instead of updating it.
            _deleteFab.Click += (s, e) =>
            {
                _isDeleted = true;

                SaveSettings();
                Finish();
            };

            // Saves pending edits before leaving for the purchase screen, because this screen
            // finishes rather than waiting to be returned to.
            _premiumBtn.Click += (s, e) =>
            {
                SaveSettings();
                ProPurchaseActivity.OpenActivity(this);
                Finish();
            };

            // The action buttons can be changed only when ads are not shown. The premium button is
            // disabled once premium applies.
            if (!AdStateManager.IsShown)
            {
                _premiumBtn.Enabled = false;
                _premiumBtn.Text = "Premium Unlocked!";

                _action1.Enabled = true;
                _action2.Enabled = true;
                _action3.Enabled = true;
                _action4.Enabled = true;
                _action5.Enabled = true;
            }
            else
            {
                _premiumBtn.Text = "Unlock premium for only $3.99";
                _premiumBtn.Enabled = true;

                _action1.Enabled = false;
                _action2.Enabled = false;
                _action3.Enabled = false;
                _action4.Enabled = false;
                _action5.Enabled = false;
            }

            //Update favorites
            _setFavorites.Click += (s,e) =>
            {
                ChannelButtonOnClick(s, e);
            };
            SetFavoritesView();

            //Update notification actions
            SetNotificationActionImages();

            //action 1 
            _action1.Click += (s, e) =>
            {
                ActionButtonOnClick(1);
            };

            //action 2 
            _action2.Click += (s, e) =>
            {
                ActionButtonOnClick(2);
            };

            //action 3 
            _action3.Click += (s, e) =>
            {
                ActionButtonOnClick(3);
            };

            //action 4 
            _action4.Click += (s, e) =>
            {
                ActionButtonOnClick(4);
            };

            //action 5 
            _action5.Click += (s, e) =>
            {
                ActionButtonOnClick(5);
            };
        }

        /// <summary>
        /// Shows the current icon for each of the five actions. It is also re-run after a popup
        /// choice so the buttons reflect the in-memory Device.
        /// </summary>
        private void SetNotificationActionImages()
        {
            _action1.SetImageResource(Helpers.GetResourceFromRemoteButton(Device.Action1));
            _action2.SetImageResource(Helpers.GetResourceFromRemoteButton(Device.Action2));
            _action3.SetImageResource(Helpers.GetResourceFromRemoteButton(Device.Action3));
            _action4.SetImageResource(Helpers.GetResourceFromRemoteButton(Device.Action4));
            _action5.SetImageResource(Helpers.GetResourceFromRemoteButton(Device.Action5));
        }

        /// <summary>
        /// Rebuilds the adapter from Device.SavedApps on each call, so it also refreshes the grid
        /// after the channel popup closes.
        /// </summary>
        private void SetFavoritesView()
        {
            _noFavoriteMessage.Visibility =
                Device.SavedApps == null || Device.SavedApps.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

            _favoriteGrid.Visibility =
                _noFavoriteMessage.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;

            var adapter = new FavoritesAdapter(Device.SavedApps, Device);
            // Favorites are laid out three per row.
            _favoriteGrid.SetLayoutManager(new GridLayoutManager(this, 3));
            _favoriteGrid.SetAdapter(adapter);
        }

        private void AssignElementFields()
        {
            _displayName = FindViewById<EditText>(Resource.Id.deviceDisplayName);

            _noFavoriteMessage = FindViewById(Resource.Id.noFavoritesMessage);
            _favoriteGrid = FindViewById<RecyclerView>(Resource.Id.favoriteChannels);
            _setFavorites = FindViewById<Button>(Resource.Id.setFavoriteChannels);

            _action1 = FindViewById<ImageButton>(Resource.Id.notificationAction1);
            _action2 = FindViewById<ImageButton>(Resource.Id.notificationAction2);
            _action3 = FindViewById<ImageButton>(Resource.Id.notificationAction3);
            _action4 = FindViewById<ImageButton>(Resource.Id.notificationAction4);
            _action5 = FindViewById<ImageButton>(Resource.Id.notificationAction5);

            _deleteFab = FindViewById<FloatingActionButton>(Resource.Id.fabDelete);

            _deviceInfo = FindViewById<TextView>(Resource.Id.deviceInfo);
            _premiumBtn = FindViewById<Button>(Resource.Id.premiumBtn);
        }

        /// <summary>
        /// actionNumber is 1 to 5 and selects which Device.ActionN the chosen button is written to; any
        /// other value changes nothing but still closes the popup.
        /// </summary>
        private void ActionButtonOnClick(int actionNumber)
        {
            // The root view serves only as the anchor that places the popup in the centre of the
            // window.
            var view = _noFavoriteMessage.RootView;
            var inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);

            var actionListPopup = inflater.Inflate(Resource.Layout.fragment_remote_actions_list, null, false);
            actionListPopup.SetBackgroundResource(Settings.DarkMode
                ? Android.Resource.Drawable.DialogHoloDarkFrame
                : Android.Resource.Drawable.DialogHoloLightFrame);

            var width = ViewGroup.LayoutParams.WrapContent;
            var height = ViewGroup.LayoutParams.WrapContent;
            var focus = true;
            // A focusable popup takes key input, so the back key closes the popup rather than the
            // activity.
            var popupWindow = new PopupWindow(actionListPopup, width, height, focus);
            popupWindow.ShowAtLocation(view, GravityFlags.Center, 0,0);

            // The callback captures actionNumber and popupWindow. A tap writes the chosen button
            // into the matching action slot, refreshes the icons and closes the popup.
            var adapter = new NotificationActionAdapter(
                obj =>
                {
                    switch (actionNumber)
                    {
                        case 1:
                            Device.Action1 = obj.Button;
                            break;
                        case 2:
                            Device.Action2 = obj.Button;
                            break;
                        case 3:
                            Device.Action3 = obj.Button;
                            break;
                        case 4:
                            Device.Action4 = obj.Button;
                            break;
                        case 5:
                            Device.Action5 = obj.Button;
                            break;
                        default:
                            break;
                    }

                    SetNotificationActionImages();
                    popupWindow.Dismiss();
                });

            var notificationActionList = (RecyclerView)actionListPopup.FindViewById(Resource.Id.channelsListGrid);
            // All selectable buttons are shown five per row.
            notificationActionList.SetLayoutManager(new GridLayoutManager(this, 5));
            notificationActionList.SetAdapter(adapter);
        }

        /// <summary>
        /// Opens the channel picker. Its result is collected when the popup is dismissed, not
        /// through a callback per tap.
        /// </summary>
        private void ChannelButtonOnClick(object sender, EventArgs e)
        {
            var view = _noFavoriteMessage.RootView;
            var inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);

            var channelListPopup = inflater.Inflate(Resource.Layout.fragment_channels_list, null, false);
            channelListPopup.SetBackgroundResource(Settings.DarkMode
                ? Android.Resource.Drawable.DialogHoloDarkFrame
                : Android.Resource.Drawable.DialogHoloLightFrame);

            var width = ViewGroup.LayoutParams.WrapContent;
            var height = ViewGroup.LayoutParams.WrapContent;
            var focus = true;
            var popupWindow = new PopupWindow(channelListPopup, width, height, focus);
            popupWindow.ShowAtLocation(view, GravityFlags.Center, 0, 0);


            var channelsAdapter = new ChannelsAdapter(Device, this);

            // The selection is saved on dismissal, so it is kept whether the popup closes through
            // the Close button or the back key.
            popupWindow.SetOnDismissListener(new DismissChannelList(Device, channelsAdapter, this));

            var close = channelListPopup.FindViewById<Button>(Resource.Id.closeChannelGrid);
            close.Click += (a, b) =>
            {
                popupWindow.Dismiss();
            };

            var channelsList = (RecyclerView) channelListPopup.FindViewById(Resource.Id.channelsListGrid);
            channelsList.SetLayoutManager(new GridLayoutManager(this, 3));
            channelsList.SetAdapter(channelsAdapter);
        }

        /// <summary>
        /// Derives from Java.Lang.Object because a Java listener interface can only be implemented
        /// on a Java-backed object in Xamarin.
        /// </summary>
        private class DismissChannelList : Java.Lang.Object, PopupWindow.IOnDismissListener
        {
            private readonly RokuDevice _remote;
            private readonly ChannelsAdapter _adapter;
            private readonly DeviceSettingsActivityV2 _activity;

            public DismissChannelList(RokuDevice remote, ChannelsAdapter adapter, DeviceSettingsActivityV2 activity)
            {
                _remote = remote;
                _adapter = adapter;
                _activity = activity;
            }
            public void OnDismiss()
            {
                // Updates both Device and the activity's _savedList. SaveSettings copies
                // _savedList into Device, so leaving it stale would put the old favorites back on
                // save.
                _remote.SavedApps = _adapter.Save();
                _activity._savedList = _remote.SavedApps;
                _activity.SetFavoritesView();
            }
        }

        /// <summary>
        /// Lists every entry of Helpers.RemoteButtonArray and reports the tapped one to the
        /// callback given by ActionButtonOnClick.
        /// </summary>
        private class NotificationActionAdapter : RecyclerView.Adapter
        {
            List<RemoteButtonArrayObj> _list;
            private readonly Action<RemoteButtonArrayObj> _action;

            public NotificationActionAdapter(Action<RemoteButtonArrayObj> action)
            {
                _action = action;



                // Takes its own list copy of the array when the adapter is created.
                _list = Helpers.RemoteButtonArray.ToList();
            }

            public override int ItemCount => _list.Count;

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                if (holder is NotificationActionViewHolder actionHolder)
                {
                    var obj = _list[position];
                    actionHolder.Set(obj);
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var itemView =
                    LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.notification_action_item, parent, false);
                return new NotificationActionViewHolder(itemView, _action);
            }

            /// <summary>
            /// Holders are reused for different positions, so Set stores the item last bound and a
            /// click reports whatever the holder currently shows.
            /// </summary>
            private class NotificationActionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
            {
                private readonly Action<RemoteButtonArrayObj> _action;
                private RemoteButtonArrayObj _obj;
                public ImageView ImageView { get; }

                public NotificationActionViewHolder(View v, Action<RemoteButtonArrayObj> action) : base(v)
                {
                    _action = action;
                    ImageView = v.FindViewById<ImageView>(Resource.Id.notificationChannelPopup);
                    ImageView.SetAdjustViewBounds(true);
                    ImageView.SetOnClickListener(this);
                }

                public void Set(RemoteButtonArrayObj obj)
                {
                    _obj = obj;
                    ImageView.SetImageResource(Helpers.GetResourceFromRemoteButton(obj.Button));
                }

                public void OnClick(View v)
                {
                    _action?.Invoke(_obj);
                }
            }
        }

        //Back button/nav button clicked
        public void OnClick(View v)
        {
            SaveSettings();
            Finish();
        }

        /// <summary>
        /// Runs on every exit path. It either writes the edited device or deletes it, depending on
        /// _isDeleted.
        /// </summary>
        private void SaveSettings()
        {
            var con = SqlManager.Instance.Connection();

            if (!_isDeleted)
            {
                Device.SavedApps = _savedList;
                // A blank name falls back to the model name, so clearing the field shows the model
                // name next time.
                Device.NickName = _displayName.Text == "" ? Device.ModelName : _displayName.Text;

                //Update
                con.Update(Device); // Since an item was selected the id is greater than 0 and this should work for updating the item.

                // A non-null _remote on the service is used as the sign that the floating widget
                // is running.
                if (FloatingWidgetService._remote != null)
                {
                    FloatingWidgetService.ResetDevice(Remote);
                }
            }
            else
            {
                // Only the database row is removed; the static Device field keeps the object.
                con.Delete(Device);

                //Stop service if running
                if (FloatingWidgetService._remote != null)
                {
                    FloatingWidgetService.StopService(this);
                }
            }
        }

        public override void OnBackPressed()
        {
            SaveSettings();
            base.OnBackPressed();
        }

        /// <summary>
        /// Must be called instead of starting the activity directly, because it fills the static
        /// Device and Remote fields that OnCreate depends on.
        /// </summary>
        public static void OpenSettingsScreen(Context context, Roku.RokuRemote remote, bool fromService = false)
        {
            Remote = remote;
            Device = remote.GetDevice();

            Helpers.IsDeviceOldVersion(Device);

            var intent = new Intent(context, typeof(DeviceSettingsActivityV2));
            HasMainScreen = true;

            if (fromService)
            {
                // Starting an activity from a non-activity context such as a service needs the
                // NewTask flag. Such launches are marked as having no main screen behind them.
                intent.AddFlags(ActivityFlags.NewTask);
                HasMainScreen = false;
            }

            context.StartActivity(intent);
        }
    }
}
