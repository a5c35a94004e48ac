/*
 * Channel tile that reports its app id to an optional callback when tapped; an empty id is ignored
 * and a null callback makes the tap do nothing.
 */
using System;
using Android.Views;
using Android.Widget;

namespace RokuRemote.Recyclers.Channels
{
    class FavoritesViewHolder : ChannelsViewHolder, View.IOnClickListener
    {
        private readonly Action<string> _action;
        public string Id { get; set; }

        public FavoritesViewHolder(View v, Action<string> action) : base(v)
        {
            _action = action;
            ImageView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            if(Id != "")
            {
                _action?.Invoke(Id);
            }
        }
    }

}
