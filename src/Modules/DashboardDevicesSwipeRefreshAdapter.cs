/*
 * Connects pull-to-refresh to the device list: each refresh asks the DeviceAdapter to reload and,
 * in the callback, stops the spinner.
 */
using Android.Support.V4.Widget;
using Java.Lang;
using RokuRemote.Recyclers.Devices;

namespace RokuRemote.Modules
{
    class DashboardDevicesSwipeRefreshAdapter : Object, SwipeRefreshLayout.IOnRefreshListener
    {
        private readonly DeviceAdapter _adapter;
        private readonly SwipeRefreshLayout _swipeRefreshLayout;

        public DashboardDevicesSwipeRefreshAdapter(DeviceAdapter adapter, SwipeRefreshLayout layout)
        {
            _adapter = adapter;
            _swipeRefreshLayout = layout;
        }
        public void OnRefresh()
        {
            _adapter.UpdateList(() =>
            {
                // Without this the refresh indicator keeps spinning after the update finishes.
                _swipeRefreshLayout.Refreshing = false;
            });
        }
    }
}
