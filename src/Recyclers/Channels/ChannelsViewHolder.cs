/*
 * Holds the channel artwork of a card, set to fit and keep its bounds, plus the click handler
 * currently attached so the adapter can detach it on rebind.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using FFImageLoading.Views;

namespace RokuRemote.Recyclers.Channels
{
    class ChannelsViewHolder : RecyclerView.ViewHolder
    {
        public ImageViewAsync ImageView { get; private set; }

        public EventHandler ImageClickHandler { get; set; }

        public ChannelsViewHolder(View v) : base(v)
        {
            ImageView = v.FindViewById<ImageViewAsync>(Resource.Id.channel_art);
            ImageView.SetScaleType(Android.Widget.ImageView.ScaleType.FitCenter);
            ImageView.SetAdjustViewBounds(true);
        }
    }

}
