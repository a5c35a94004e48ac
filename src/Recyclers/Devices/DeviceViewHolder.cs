/*
 * Binds one device row, setting the display name, colours and status text from a RokuDevice, and
 * handles taps on the row. Taps on the name, status or icon open the floating remote for an online
 * device and close MainActivity. Taps on the image open that device's settings screen through a
 * listener that is replaced on every bind. The adapter reference is the way back to MainActivity
 * for both paths.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using RokuRemote.Activities;
using RokuRemote.Roku.Client;
using RokuRemote.Roku;
using RokuRemote.Services.Floating;
using RokuRemote.Utilities;
using Color = Android.Graphics.Color;

namespace RokuRemote.Recyclers.Devices {
    class DeviceViewHolder : RecyclerView.ViewHolder, View.IOnClickListener {
        private readonly DeviceAdapter _adapter;

        public TextView Text { get; private set; }

        public ImageView Img { get; private set; }
        
        public ImageView Icon { get; private set; }
        
        public RokuDevice Remote { get; private set; }
        
        public TextView Status { get; private set; }

        public bool IsOnline { get; private set; } = true;

        protected DeviceViewHolder(View v) : base(v) {
            Text   = v.FindViewById<TextView>(Resource.Id.tv);
            Img    = v.FindViewById<ImageView>(Resource.Id.img);
            Icon   = v.FindViewById<ImageView>(Resource.Id.icon);
            Status = v.FindViewById<TextView>(Resource.Id.status);
            
            // Img is left out here because Init gives it its own settings listener.
            Status.SetOnClickListener(this);
            Icon.SetOnClickListener(this);
            Text.SetOnClickListener(this);
        }

        public DeviceViewHolder(View v, DeviceAdapter adapter) : this(v) {
            _adapter = adapter;
        }

        private class SettingsOnClick : Java.Lang.Object, View.IOnClickListener {
            private readonly RokuDevice _remote;
            private readonly DeviceAdapter _adapter;

            public SettingsOnClick(RokuDevice remote, DeviceAdapter adapter) {
                _remote = remote;
                _adapter = adapter;
            }

            public void OnClick(View v) {

                // The flag on MainActivity is set before the settings screen starts, so it is
                // already in place when MainActivity pauses.
                _adapter.MainActivity.FreezeStartServiceOnPauseFromMainActivity = true;
                
                DeviceSettingsActivityV2.OpenSettingsScreen(v.Context, new Roku.RokuRemote(_remote), false);
            }
        }
        
        
        public void Init(RokuDevice remote) {
            Remote = remote;

            // In light mode the tint is one fixed colour; only dark mode dims offline devices to
            // the secondary text colour.
            if(!Settings.DarkMode) {
                Img.ImageTintList = ColorStateList.ValueOf(Color.ParseColor("#662D91"));
            }else {
                if(remote.IsOnline == false)
                    Img.ImageTintList = ColorStateList.ValueOf(MainActivity.ThemeSecondaryTextColor);
                else
                    Img.ImageTintList = ColorStateList.ValueOf(MainActivity.ThemePrimaryTextColor);
            }
            Img.SetOnClickListener(new SettingsOnClick(Remote, _adapter));

            IsOnline      = remote.IsOnline;

            string displayName = "";

            // Writes the fallback back into the device: a null nickname becomes the model name,
            // while an empty one already reads as the model name through the getter.
            remote.NickName = remote.NickName ?? remote.ModelName;
            
            // Names over 12 characters take two lines: "Living Room Roku" breaks at its first
            // space into "Living" and "Room Roku", and "Bedroomstreamer", with no space, breaks
            // after 12 characters into "Bedroomstrea" and "mer".
            if(remote.NickName.Length > 12) {
                var split = remote.NickName.Split(' ', 2,
                    StringSplitOptions.None);

                if(split.Length > 1)
                    displayName = $"{split[0]}\n{split[1]}";
                else {
                    try {
                        displayName = remote.NickName.Substring(0, 12) + "\n" +
                                    remote.NickName.Substring(12);
                    } catch {
                        displayName = remote.NickName;
                    }
                }
            } else
                displayName = remote.NickName;

                Text.Text = displayName ?? "";
            // Status and colour follow the IsOnline value copied at bind time; later changes to
            // the device show only when the row is bound again.
            Status.Text = Remote.IsOnline ? "Online" : "Offline";

            if(IsOnline)
                Text.SetTextColor(MainActivity.ThemePrimaryTextColor);
            else
                Text.SetTextColor(MainActivity.ThemeSecondaryTextColor);
        }


        public virtual void OnClick(View v) {
            
            // Placeholder rows and unbound holders ignore taps, and offline devices do nothing.
            if(Remote == null || Remote.ModelName == MainActivity.PlaceholderModelName) return;
            
            if(IsOnline) {
                // The floating service is stopped before the permission check, so it stays stopped
                // when the permission is missing and only the permission dialog appears.
                FloatingWidgetService.StopService(v.Context);
                if(Helpers.CanDrawOverlays(v.Context)) {
                    // The endpoint is saved before the service starts and MainActivity finishes.
                    Settings.AutoLoadIp = Remote.Endpoint;
                    Settings.SaveAllSettings(v.Context);
                        FloatingWidgetService.StartService(v.Context,
                            new Roku.RokuRemote(Remote), !AdStateManager.IsShown);
                        _adapter.MainActivity.Finish();
                    return;
                }
                new PermissionsAlertFactory().Overlay(v.Context);
            }
        }
    }
}
