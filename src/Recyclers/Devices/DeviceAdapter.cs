/*
 * Backs a RecyclerView of saved Roku devices, with each row bound by DeviceViewHolder. Each device
 * is marked online or offline against RokuClient's set of reachable devices, and then the list is
 * reordered. UpdateList first sorts against whatever connection set RokuClient already holds. It
 * then asks RokuClient to re-check and sorts again on the handler's thread when that finishes.
 * Other callers can replace the list outright, either with a given list or with every row of the
 * SQLite device table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using RokuRemote.Roku.Client;
using RokuRemote.Sql;
using Math = System.Math;

namespace RokuRemote.Recyclers.Devices {
    /// <summary>
    /// Lists saved devices and their online state. Settings clicks go through MainActivity.
    /// </summary>
    class DeviceAdapter : RecyclerView.Adapter {
        protected List<RokuDevice> _list;

        public MainActivity MainActivity { get; }

        /// <summary>
        /// Bound to the looper of the thread that builds the adapter; posting to it moves the
        /// network callback back onto that thread before the list is touched and
        /// NotifyDataSetChanged runs.
        /// </summary>
        private readonly Handler _handler = new Handler();
        
        public override int ItemCount => _list.Count;

        /// <summary>
        /// Leaves MainActivity null and runs no status check, leaving subclasses to fill and
        /// refresh the list themselves.
        /// </summary>
        protected DeviceAdapter(List<RokuDevice> list) {
            _list = list;
        }

        
        public DeviceAdapter(List<RokuDevice> list, MainActivity activity) {
            _list = list;

            MainActivity = activity;

            UpdateList();
        }

        public void UpdateList() {
            UpdateList(insert: null);
        }
        
        
        /// <summary>
        /// Update the list, this cannot just be O[1] update, it has to be iterative.
        /// </summary>
        public void UpdateList(Action insert) {
            
            // Sorting now with the cached connection set gives an immediate order; the second sort
            // after the check refreshes it, and insert runs only after that, so it sees the final
            // order.
            SortConnectedDevices();
               
            RokuClient.CheckAllConnectedDevices(() => {
                _handler.Post(() => {
                    SortConnectedDevices();
                    insert?.Invoke();
                });
            });
        }

        public virtual void UpdateList(List<RokuDevice> list) {
            _list = list;
            SortConnectedDevices();
        }


        private void SortConnectedDevices() {

            // When CurrentlyConnectedDevices is null every device is shown as online; otherwise a
            // device is online only if some connected device has the same serial number.
            if(_list.Count > 0) {
                var connected = RokuClient.CurrentlyConnectedDevices;
                
                foreach(var remote in _list) {
                    if(connected != null)
                        remote.IsOnline = connected.Any(c => c.SerialNumber == remote.SerialNumber);
                    else {
                        remote.IsOnline = true;
                    }
                }
                // OrderBy is stable and puts false before true, so offline devices come first and
                // each group keeps its previous order.
                _list = _list.OrderBy(o => o.IsOnline).ToList();
            }

            NotifyDataSetChanged();
        }

        protected void SetIcon(DeviceViewHolder holder, RokuDevice device) {
            if(device.ModelName.Contains("Stick"))
                holder.Icon.SetImageResource(Resource.Drawable.roku_stick_v2_redo);
            else if(device.ModelName.Contains("Express"))
                holder.Icon.SetImageResource(Resource.Drawable.roku_express_v2);
            else if(device.ModelName.Contains("Premier"))
                holder.Icon.SetImageResource(Resource.Drawable.roku_premiere_v2);
            else
                holder.Icon.SetImageResource(Resource.Drawable.roku_ultra_v2_redo);
        }


        /// <summary>
        /// Entries loaded here skip the sort and keep IsOnline's default of true, since that
        /// property is not stored in the table.
        /// </summary>
        public void UpdateListFromDatabase() {
            var db =  SqlManager.Instance.Connection();
            _list = db.Table<RokuDevice>().ToList();
            NotifyDataSetChanged();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
            var castHolder = (DeviceViewHolder) holder;
            var remote     = _list[position];

            // The placeholder model name marks an entry that only shows the no-saved-devices message.
            if(remote.ModelName == MainActivity.PlaceholderModelName) {
                castHolder.ItemView.Visibility = ViewStates.Visible;
                castHolder.Img.Visibility      = ViewStates.Gone;
                castHolder.Status.Visibility   = ViewStates.Gone;
                castHolder.Icon.Visibility     = ViewStates.Gone;
                castHolder.Text.Text           = $"Oops! Looks like you don't\nhave any saved devices...";

            } else {
                // Holders are recycled, so views hidden for a placeholder row must be made visible
                // again here.
                castHolder.Img.Visibility    = ViewStates.Visible;
                castHolder.Status.Visibility = ViewStates.Visible;
                castHolder.Icon.Visibility   = ViewStates.Visible;

                castHolder.Init(remote);

                SetIcon(castHolder, remote);
            }
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) {
            var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_device, parent, false);
            return new DeviceViewHolder(v, this);
        }
    }
}
