/*
 * Shows a popup that discovers devices on the network and lets the user pick one. A tap-target
 * click or an ordinary click calls Activate, which builds the popup through PopupDeviceList,
 * attaches an empty DeviceDiscoverAdapter and runs RokuClient.DiscoverAsync on a background task.
 * Partial and final results are moved onto the UI thread. Dismissing the popup refreshes the main
 * device list from the database, or creates that list if none was given. Each new manager logs a
 * "fab_click" analytics event.
 */
using System.Threading.Tasks;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Firebase.Analytics;
using RokuRemote.Roku.Client;
using RokuRemote.Recyclers.Devices;
using Com.Getkeepsafe.Taptargetview;
using RokuRemote.Sql;
using RokuRemote.Utilities;
using Android.OS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RokuRemote.Modules
{
    class DeviceDiscoverPopupManager : TapTargetView.Listener, View.IOnClickListener
    {
        /// <summary>
        /// The popup frame is picked from these by Settings.DarkMode.
        /// </summary>
        private const int DarkPopupBackgroundResource = Android.Resource.Drawable.DialogHoloDarkFrame;
        private const int LightPopupBackgroundResource = Android.Resource.Drawable.DialogHoloLightFrame;

        /// <summary>
        /// Not readonly because the dismiss handler creates it when the manager was built with a
        /// null adapter.
        /// </summary>
        private DeviceAdapter _mainDeviceAdapter;
        private readonly RecyclerView _mainRecycler;
        private readonly FirebaseAnalytics _firebaseAnalytics;

        public DeviceDiscoverPopupManager(Android.Content.Context context, RecyclerView recycler, DeviceAdapter adapter)
        {
            _mainDeviceAdapter = adapter;
            _mainRecycler = recycler;

            _firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
            var bundle = new Bundle();
            _firebaseAnalytics.LogEvent("fab_click", bundle);
        }

        public override void OnTargetClick(TapTargetView view)
        {
            base.OnTargetClick(view);
            Activate(view);
        }

        public void OnClick(View v)
        {
            Activate(v);
        }

        /// <summary>
        /// Activate Device Discovery
        /// </summary>
        /// <param name="v"></param>
        private void Activate(View v)
        {
            // The clicked view's context must be a MainActivity; any other context makes this cast
            // throw.
            var returnObject = PopupDeviceList((MainActivity)v.Context);
            DeviceDiscoverAdapter adapter = new DeviceDiscoverAdapter(new List<RokuDevice>(), returnObject.PopupWindow);
            returnObject.Recycler.SetAdapter(adapter);
            Task.Run(async () =>
            {
                // Searches on the SSDP multicast address and port. Each batch goes to UpdateList
                // without the finished flag, so no "not found" row shows while discovery runs.
                return await RokuClient.DiscoverAsync(list =>
                {
                    ((MainActivity)v.Context).RunOnUiThread(() =>
                    {
                        adapter.UpdateList(list);
                    });
                }, null, "239.255.255.250", 1900, 10);
            }).ContinueWith(t =>
            {
                ((MainActivity)v.Context).RunOnUiThread(() =>
                {
                    try
                    {
                        // A failed task rethrows as AggregateException through t.Result. An empty
                        // list with finished set then shows the "no devices" row instead of
                        // leaving the popup blank.
                        adapter.UpdateList(t.Result.ToList(), true);
                    }
                    catch (AggregateException)
                    {
                        adapter.UpdateList(new List<RokuDevice>(), true);
                    }

                    // Hidden after the final update on both the success and the failure path.
                    returnObject.ProgressBar.Visibility = ViewStates.Gone;
                });

            });
        }
        private PopupDeviceListReturnObject PopupDeviceList(MainActivity context)
        {
            // The root view of the activity's drawer layout anchors the popup, so MainActivity's
            // layout must contain drawer_layout.
            View parentView = context.FindViewById(Resource.Id.drawer_layout).RootView;
            LayoutInflater inflater = context.LayoutInflater;
            View popupView = inflater.Inflate(Resource.Layout.DeviceFindMePopup, null);

            popupView.SetBackgroundResource(Settings.DarkMode ? DarkPopupBackgroundResource : LightPopupBackgroundResource);

            int width = ViewGroup.LayoutParams.WrapContent;
            int height = ViewGroup.LayoutParams.WrapContent;
            var focusable = true;
            PopupWindow popupWindow = new PopupWindow(popupView, width, height, focusable);

            popupWindow.ShowAtLocation(parentView, GravityFlags.Center, 0, 0);

            ProgressBar progressBar = popupView.FindViewById<ProgressBar>(Resource.Id.indeterminateBar);
            progressBar.Visibility = ViewStates.Visible;

            RecyclerView listView = popupView.FindViewById<RecyclerView>(Resource.Id.device_list);
            listView.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));

            Button cancel = popupView.FindViewById<Button>(Resource.Id.cancel_menu);
            cancel.Click += delegate
            {
                popupWindow.Dismiss();
            };

            // Fires on any dismissal: the cancel button, or a device row that saved a device and
            // then dismissed the popup.
            popupWindow.DismissEvent += delegate
            {
                if (_mainDeviceAdapter != null)
                {
                    _mainDeviceAdapter.UpdateListFromDatabase();
                }
                else
                {
                    // First dismissal with no main adapter: builds one from every saved device and
                    // attaches it to the main list. Later dismissals take the
                    // UpdateListFromDatabase path.
                    SQLite.SQLiteConnection db = SqlManager.Instance.Connection();
                    SQLite.TableQuery <RokuDevice> list = db.Table<RokuDevice>();
                    _mainDeviceAdapter = new DeviceAdapter(list.ToList(), context);
                    _mainRecycler.SetAdapter(_mainDeviceAdapter);
                }
            };

            // Starts empty; Activate attaches the discovery adapter right after this returns.
            listView.SetAdapter(null);
            return new PopupDeviceListReturnObject()
            {
                ProgressBar = progressBar,
                PopupWindow = popupWindow,
                Recycler = listView
            };
        }

        /// <summary>
        /// Bundles the views Activate needs after the popup is built.
        /// </summary>
        private class PopupDeviceListReturnObject
        {
            public ProgressBar ProgressBar;
            public PopupWindow PopupWindow;
            public RecyclerView Recycler;
        }
    }
}
