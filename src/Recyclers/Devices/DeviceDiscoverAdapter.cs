/*
 * Shows only discovered devices that are not already saved, matching by serial number, and holds
 * the popup that its row holders dismiss. Passing finished as true to UpdateList adds an offline
 * placeholder when nothing is left. OnBindViewHolder renders that placeholder as a message
 * inviting manual entry.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Widget;
using RokuRemote.Roku.Client;
using RokuRemote.Sql;
using RokuRemote.Utilities;

namespace RokuRemote.Recyclers.Devices
{
    class DeviceDiscoverAdapter : DeviceAdapter
    {
        private readonly List<RokuDevice> _savedDeviceList;
        public PopupWindow PopupWindow { get; }

        public DeviceDiscoverAdapter(List<RokuDevice> list, PopupWindow popupWindow) : base(list)
        {
            // Saved devices are read once here, so a device saved after construction is not
            // filtered out.
            _savedDeviceList = SqlManager.Instance.Connection().Table<RokuDevice>().ToList();
            PopupWindow = popupWindow;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            RokuDevice item = _list[position];
            DeviceDiscoverViewHolder discoverHolder = (DeviceDiscoverViewHolder)holder;

            // Online devices bind as usual and then have their image hidden.
            if (item.IsOnline)
            {
                discoverHolder.ItemView.Visibility = ViewStates.Visible;
                base.OnBindViewHolder(holder, position);
                discoverHolder.Img.Visibility = ViewStates.Gone;
            }
            else
            {
                discoverHolder.ItemView.Visibility = ViewStates.Visible;
                discoverHolder.Img.Visibility = ViewStates.Gone;
                discoverHolder.Text.Text = "Sorry, no devices were found. Make sure that you're on the same wifi as your Roku device!\n Tap here to manually add a device.";
            }
        }

        /// <summary>
        /// Intermediate updates go through here with finished false, so the placeholder never
        /// appears mid-discovery.
        /// </summary>
        public override void UpdateList(List<RokuDevice> list)
        {
            UpdateList(list, false);
        }

        public void UpdateList(List<RokuDevice> list, bool finished)
        {
            List<RokuDevice> filteredList = new List<RokuDevice>();
            foreach (RokuDevice f in list)
            {
                RokuDevice device = _savedDeviceList.FirstOrDefault(x => x.SerialNumber == f.SerialNumber);
                if (device == null)
                {
                    filteredList.Add(f);
                }
            }
            _list = filteredList;
            if (finished)
            {
                // Example: discovery finds 2 devices that are both saved. Both are filtered out,
                // the list is empty, and one offline placeholder is added.
                if (_list.Count < 1)
                {
                    _list.Add(new RokuDevice()
                    {
                        IsOnline = false
                    });
                }
            }
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.DeviceCard, parent, false);
            return new DeviceDiscoverViewHolder(itemView, this);
        }

    }
}
