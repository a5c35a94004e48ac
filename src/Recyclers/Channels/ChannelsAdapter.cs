/*
 * Lists a device's channels as tiles and lets the user mark a limited number as saved. The
 * constructor either uses apps already cached on the device or fetches them in the background and
 * fills the list on the UI thread. It then flags apps whose ids are in the device's saved list. A
 * tap on a tile toggles its saved state through UpdateSavedList and dims unsaved tiles. Save hands
 * back the resulting id list.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;
using FFImageLoading;
using RokuRemote.Roku.Client;
using RokuRemote.Utilities;
using Android.Widget;
using Android.App;
using Android.Content;

namespace RokuRemote.Recyclers.Channels
{
    class ChannelsAdapter : RecyclerView.Adapter
    {
        private List<RokuApp> _list;
        private readonly RokuDevice _remote;
        private List<string> _savedList;
        private readonly int _maxSavedChannels;

        public override int ItemCount => _list.Count;

        public ChannelsAdapter(RokuDevice remote, Context context)
        {
            // Limit is 3 while ads are shown, 6 otherwise.
            _maxSavedChannels = AdStateManager.IsShown ? 3 : 6;
            _remote = remote;

            // Fetch path: the list starts empty, so ItemCount is 0 until the callback fills it and
            // calls NotifyDataSetChanged.
            if (remote.Apps == null)
            {
                _list = new List<RokuApp>();
                System.Threading.Tasks.Task.Run(async () => await RokuClient.ListDeviceApps(remote.Endpoint))
                   .ContinueWith(r =>
                   {
                       ((Activity)context).RunOnUiThread(() =>
                       {
                           // A null result leaves an empty list and tells the user to check the
                           // WiFi connection.
                           if (r == null || r.Result == null)
                           {
                               _list = new List<RokuApp>();
                               Toast.MakeText(context, "For some odd reason we cannot connect to the device. Make sure you're on the same WiFi as the device!", ToastLength.Long).Show();
                           }
                           else
                           {
                               // Caching the apps on the device object lets later adapters for the
                               // same device skip the network call.
                               _remote.Apps = r.Result;
                               _list = _remote.Apps;

                               // _savedList is the same List object as _remote.SavedApps, so adds
                               // and removes change the device's list. If it holds more ids than
                               // the current limit (e.g. 5 saved while the limit is 3), a fresh
                               // empty list replaces it and the device's list is left unchanged.
                               _savedList = _remote.SavedApps;
                               if(_savedList.Count > _maxSavedChannels)
                               {
                                   _savedList = new List<string>();
                               }
                               foreach (RokuApp f in _list)
                               {
                                   if (_savedList.Contains(f.Id))
                                   {
                                       f.IsSaved = true;
                                   }
                               }
                           }
                           NotifyDataSetChanged();
                       });
                   });
            } else
            {
                _list = _remote.Apps;

                _savedList = _remote.SavedApps;
                if (_savedList.Count > _maxSavedChannels)
                {
                    _savedList = new List<string>();
                }
                foreach (RokuApp f in _list)
                {
                    if (_savedList.Contains(f.Id))
                    {
                        f.IsSaved = true;
                    }
                }
                NotifyDataSetChanged();
            }

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            RokuApp item = _list[position];

            ChannelsViewHolder vh = holder as ChannelsViewHolder;

            // Runs on every bind, so a recycled holder never keeps the previous item's opacity.
            UpdateSavedOpacity(item, vh);

            // A local function captures this bind's item and holder, so the tap toggles the item
            // now shown.
            void ImageClick(object sender, EventArgs e)
            {
                bool success = UpdateSavedList(!item.IsSaved, item);
                if (success)
                {
                    item.IsSaved = !item.IsSaved;
                    UpdateSavedOpacity(item, vh);
                }
                else
                {
                    Toast.MakeText(vh.ItemView.Context, $"You can only have {_maxSavedChannels} channels saved.", ToastLength.Short).Show();
                }
            }

            // Holders are recycled, so the handler from an earlier bind is removed first;
            // otherwise one tap would toggle several items.
            if (vh.ImageClickHandler != null)
            {
                vh.ImageView.Click -= vh.ImageClickHandler;
            }
            vh.ImageClickHandler = ImageClick;
            vh.ImageView.Click += vh.ImageClickHandler;

            // The image path from the app entry is appended to the device endpoint to form an
            // absolute URL.
            string imgUrl = _remote.Endpoint + item.ImgUrl;
            ImageService.Instance.LoadUrl(imgUrl).Into(vh.ImageView);

        }

        /// <summary>
        /// Returns false only when adding a new id while the list is already at the limit. Example:
        /// with a limit of 3 and 3 ids saved, saving a fourth returns false and the tap shows a
        /// toast. Re-adding an existing id or removing one always succeeds.
        /// </summary>
        private bool UpdateSavedList(bool saving, RokuApp item)
        {
            if (saving)
            {
                if(!_savedList.Contains(item.Id))
                {
                    if(_savedList.Count >= _maxSavedChannels)
                    {
                        return false;
                    }
                    _savedList.Add(item.Id);
                }
            }
            else
            {
                if (_savedList.Contains(item.Id))
                {
                    _savedList.Remove(item.Id);
                }
            }
            return true;
        }
        private void UpdateSavedOpacity(RokuApp item, ChannelsViewHolder vh)
        {
            if (!item.IsSaved)
            {
                // About half opacity (125 of 255) marks a tile as not saved.
                vh.ImageView.ImageAlpha = 125;
            }
            else
            {
                vh.ImageView.ImageAlpha = 255;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.ChannelCard, parent, false);
            return new ChannelsViewHolder(itemView);
        }

        /// <summary>
        /// Returns the live list the adapter edits, not a copy.
        /// </summary>
        public List<string> Save()
        {
            return _savedList;
        }

    }
}
