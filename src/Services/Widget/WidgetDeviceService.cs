using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using RokuRemote.Roku.Client;
using RokuRemote.Sql;

namespace RokuRemote.Services.Widget
{
    /// <summary>
    /// Fills a widget's device list with the saved devices by nickname. A tap fills in
    /// "DeviceName", which WidgetProvider looks the device up by.
    /// </summary>
    [Service(Permission = "android.permission.BIND_REMOTEVIEWS", Exported = false)]
    public class WidgetDeviceService : RemoteViewsService
    {
        /// <summary>
        /// The one row shown when no device is saved; WidgetProvider ignores taps on it.
        /// </summary>
        private const string NoDevicesText = "No Devices Found.";

        public override IRemoteViewsFactory OnGetViewFactory(Intent intent)
        {
            return new DeviceViewsFactory(this);
        }

        private class DeviceViewsFactory : WidgetListFactory
        {
            private readonly Context _context;
            private List<string> _names = new List<string>();

            public DeviceViewsFactory(Context context)
            {
                _context = context;
            }

            public override int Count => _names.Count;

            public override RemoteViews GetViewAt(int position)
            {
                var name = _names[position];
                var rv = new RemoteViews(_context.PackageName, Resource.Layout.widget_device_item);
                rv.SetTextViewText(Resource.Id.widget_item_text, name);

                var fill = new Intent();
                fill.PutExtra("DeviceName", name);
                rv.SetOnClickFillInIntent(Resource.Id.widget_item_text, fill);
                return rv;
            }

            protected override void Load()
            {
                SqlManager.Instance.Init();
                var names = SqlManager.Instance.Connection().Table<RokuDevice>().ToList()
                    .Select(d => d.NickName)
                    .ToList();
                if (names.Count == 0)
                {
                    names.Add(NoDevicesText);
                }
                _names = names;
            }
        }
    }
}
