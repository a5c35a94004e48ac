using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using RokuRemote.Roku.Client;
using RokuRemote.Sql;

namespace RokuRemote.Services.Widget
{
    /// <summary>
    /// Fills a widget's favourites list with the favourite channels of the widget's device, each
    /// as its icon from the device. A tap fills in "Channel" with the channel id.
    /// </summary>
    [Service(Permission = "android.permission.BIND_REMOTEVIEWS", Exported = false)]
    public class WidgetChannelService : RemoteViewsService
    {
        public override IRemoteViewsFactory OnGetViewFactory(Intent intent)
        {
            return new ChannelViewsFactory(this, intent.GetIntArrayExtra("appWidgetId"));
        }

        private class ChannelViewsFactory : WidgetListFactory
        {
            private readonly Context _context;

            /// <summary>
            /// The widget ids of the provider that asked; the device is the one linked to any of
            /// them, else the first saved device.
            /// </summary>
            private readonly int[] _widgetIds;

            private string _endpoint;
            private List<string> _channels = new List<string>();

            public ChannelViewsFactory(Context context, int[] widgetIds)
            {
                _context = context;
                _widgetIds = widgetIds ?? new int[0];
            }

            public override int Count => _channels.Count;

            /// <summary>
            /// The icon is downloaded here, off the UI thread; a failed download leaves the
            /// layout's image.
            /// </summary>
            public override RemoteViews GetViewAt(int position)
            {
                var id = _channels[position];
                var rv = new RemoteViews(_context.PackageName, Resource.Layout.widget_channel_item);

                try
                {
                    var url = new Java.Net.URL(_endpoint.TrimEnd('/') + "/query/icon/" + id);
                    using (var stream = url.OpenConnection().InputStream)
                    {
                        var icon = BitmapFactory.DecodeStream(stream);
                        if (icon != null)
                        {
                            rv.SetImageViewBitmap(Resource.Id.widget_item_image, icon);
                        }
                    }
                }
                catch (Exception)
                {
                    // The device may be off; the row still launches the channel when it is back.
                }

                var fill = new Intent();
                fill.PutExtra("Channel", id);
                rv.SetOnClickFillInIntent(Resource.Id.widget_item_image, fill);
                return rv;
            }

            protected override void Load()
            {
                SqlManager.Instance.Init();
                var db = SqlManager.Instance.Connection();
                var devices = db.Table<RokuDevice>().ToList();
                var link = db.Table<WidgetDeviceObject>().ToList().FirstOrDefault(w => _widgetIds.Contains(w.WidgetId));

                var device = link != null
                    ? devices.FirstOrDefault(d => d.Endpoint == link.Endpoint)
                    : devices.FirstOrDefault();

                _endpoint = device?.Endpoint;
                _channels = device?.SavedApps ?? new List<string>();
            }
        }
    }
}
