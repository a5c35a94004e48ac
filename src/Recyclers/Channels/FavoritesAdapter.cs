/*
 * Shows saved app ids as icons loaded from the device's icon query path. One constructor takes a
 * remote and a callback that FavoritesViewHolder invokes with the tapped id. The other takes a
 * device and no callback, so taps do nothing. A null list is treated as empty.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Support.V7.Widget;
using FFImageLoading;

namespace RokuRemote.Recyclers.Channels
{
    class FavoritesAdapter : RecyclerView.Adapter
    {
        private readonly List<string> _list;
        private readonly Roku.Client.RokuDevice _remote;

        private Action<string> _action { get; }

        public override int ItemCount => _list.Count;

        public FavoritesAdapter(List<string> list, Roku.RokuRemote remote, Action<string> action)
        {
            _action = action;
            _remote = remote.GetDevice();
            _list = list ?? new List<string>();
        }
        public FavoritesAdapter(List<string> list, Roku.Client.RokuDevice device)
        {
            _action = null;
            _list = list ?? new List<string>();
            _remote = device;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            string app = _list[position];

            FavoritesViewHolder vh = holder as FavoritesViewHolder;
            string imgUrl = _remote.Endpoint + "/query/icon/" + app;
            // Storing the id on the holder at each bind makes a tap report the app currently
            // shown, not the one from before recycling.
            vh.Id = app;

            System.Threading.Tasks.Task.Run(() =>
            {
                ImageService.Instance.LoadUrl(imgUrl).Into(vh.ImageView);
            });
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.ChannelCard, parent, false);
            return new FavoritesViewHolder(itemView, _action);
        }

    }
}
