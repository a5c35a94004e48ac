using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Firebase.Analytics;
using RokuRemote.Roku.Client;

namespace RokuRemote.Utilities
{
    /// <summary>
    /// Small shared helpers: theme, version checks, colours and icons for channels and buttons.
    /// </summary>
    static class Helpers
    {
        /// <summary>
        /// The app's default colour, used wherever no better colour is known.
        /// </summary>
        public static Color BasicPurple { get; } = Color.ParseColor("#662D91");

        /// <summary>
        /// The buttons a notification action can press, the ones NotificationHelperActivity
        /// handles.
        /// </summary>
        public static RemoteButtonArrayObj[] RemoteButtonArray { get; } =
        {
            new RemoteButtonArrayObj(RemoteButton.Home),
            new RemoteButtonArrayObj(RemoteButton.Forward),
            new RemoteButtonArrayObj(RemoteButton.Reverse),
            new RemoteButtonArrayObj(RemoteButton.Play),
            new RemoteButtonArrayObj(RemoteButton.Select),
            new RemoteButtonArrayObj(RemoteButton.Left),
            new RemoteButtonArrayObj(RemoteButton.Up),
            new RemoteButtonArrayObj(RemoteButton.Right),
            new RemoteButtonArrayObj(RemoteButton.Down),
            new RemoteButtonArrayObj(RemoteButton.Back),
            new RemoteButtonArrayObj(RemoteButton.Info),
            new RemoteButtonArrayObj(RemoteButton.Search),
            new RemoteButtonArrayObj(RemoteButton.Replay),
            new RemoteButtonArrayObj(RemoteButton.Power),
            new RemoteButtonArrayObj(RemoteButton.VolumeUp),
            new RemoteButtonArrayObj(RemoteButton.VolumeDown),
            new RemoteButtonArrayObj(RemoteButton.VolumeMute),
            new RemoteButtonArrayObj(RemoteButton.ChannelUp),
            new RemoteButtonArrayObj(RemoteButton.ChannelDown)
        };

        /// <summary>
        /// Applies the light or dark theme by Settings.DarkMode, so call it before the context
        /// inflates views, and returns whether it is dark.
        /// </summary>
        public static bool IsDarkTheme(Context context)
        {
            context.SetTheme(Settings.DarkMode ? Resource.Style.AppTheme_Dark_NoActionBar : Resource.Style.AppTheme_NoActionBar);
            return Settings.DarkMode;
        }

        public static bool IsVersion(BuildVersionCodes version)
        {
            return Build.VERSION.SdkInt >= version;
        }

        /// <summary>
        /// Android 11 (API 30) or later.
        /// </summary>
        public static bool IsVersion11()
        {
            return IsVersion(BuildVersionCodes.R);
        }

        /// <summary>
        /// Before Android M the permission is granted at install, so only later versions ask.
        /// </summary>
        public static bool CanDrawOverlays(Context context)
        {
            return !IsVersion(BuildVersionCodes.M) || Android.Provider.Settings.CanDrawOverlays(context);
        }

        /// <summary>
        /// The app icon, used when no channel icon is at hand.
        /// </summary>
        public static Bitmap GetBasicLargeImageFromResources(Context context)
        {
            return BitmapFactory.DecodeResource(context.Resources, Resource.Mipmap.ic_launcher);
        }

        public static FirebaseAnalytics GetFirebaseAnalytics(Context context)
        {
            return FirebaseAnalytics.GetInstance(context);
        }

        /// <summary>
        /// A fixed colour for each channel named in Channels; any other id gets BasicPurple.
        /// </summary>
        public static Color GetChannelColor(string appId, Context context)
        {
            foreach (Channels channel in Enum.GetValues(typeof(Channels)))
            {
                if (appId == ((int)channel).ToString())
                {
                    return Color.ParseColor(ChannelColorHex(channel));
                }
            }
            return BasicPurple;
        }

        private static string ChannelColorHex(Channels channel)
        {
            switch (channel)
            {
                case Channels.Hulu:
                    return "#1CE783";
                case Channels.Netflix:
                    return "#E50914";
                case Channels.Vudu:
                    return "#3399FF";
                case Channels.Pandora:
                    return "#3668FF";
                case Channels.YouTube:
                case Channels.YouTubeTv:
                    return "#FF0000";
                case Channels.Crunchyroll:
                    return "#F47521";
                case Channels.GooglePlay:
                    return "#01875F";
                case Channels.Amc:
                    return "#C8102E";
                case Channels.PrimeVideo:
                    return "#00A8E1";
                case Channels.SlingTv:
                    return "#0095D5";
                case Channels.Showtime:
                    return "#B10000";
                case Channels.HboNow:
                    return "#5822B4";
                case Channels.YourPhotoFeed:
                    return "#4285F4";
                case Channels.Tubi:
                    return "#FA541C";
                case Channels.IHeartRadio:
                    return "#C6002B";
                case Channels.Spotify:
                    return "#1DB954";
                default:
                    // The Roku's own channels keep the app's purple.
                    return "#662D91";
            }
        }

        /// <summary>
        /// The drawable shown for a button in notification actions and the action picker.
        /// </summary>
        public static int GetResourceFromRemoteButton(RemoteButton button)
        {
            switch (button)
            {
                case RemoteButton.Home:
                    return Resource.Drawable.ic_home;
                case RemoteButton.Enter:
                    return Resource.Drawable.ic_done_white;
                case RemoteButton.Forward:
                    return Resource.Drawable.ic_fast_forward_black_24dp;
                case RemoteButton.Reverse:
                    return Resource.Drawable.ic_fast_rewind_black_24dp;
                case RemoteButton.Play:
                    return Resource.Drawable.ic_playpause;
                case RemoteButton.Select:
                    return Resource.Drawable.ic_ok_button;
                case RemoteButton.Left:
                    return Resource.Drawable.ic_chevron_left;
                case RemoteButton.Up:
                    return Resource.Drawable.ic_chevron_up;
                case RemoteButton.Right:
                    return Resource.Drawable.ic_chevron_right;
                case RemoteButton.Down:
                    return Resource.Drawable.ic_chevron_down;
                case RemoteButton.Back:
                    return Resource.Drawable.ic_arrow_back_white;
                case RemoteButton.Info:
                    return Resource.Drawable.ic_star;
                case RemoteButton.Backspace:
                    return Resource.Drawable.ic_navigate_before_white;
                case RemoteButton.Search:
                    return Resource.Drawable.ic_search;
                case RemoteButton.Replay:
                    return Resource.Drawable.ic_replay_black_24dp;
                case RemoteButton.LaunchChannel:
                    return Resource.Drawable.ic_live_tv_black_24dp;
                case RemoteButton.Power:
                    return Resource.Drawable.ic_power_settings_new_black_24dp;
                case RemoteButton.VolumeUp:
                    return Resource.Drawable.ic_volume_up_black_24dp;
                case RemoteButton.VolumeDown:
                    return Resource.Drawable.ic_volume_down_black_24dp;
                case RemoteButton.VolumeMute:
                    return Resource.Drawable.ic_volume_off_black_24dp;
                case RemoteButton.ChannelUp:
                    return Resource.Drawable.ic_arrow_upward_black_24dp;
                case RemoteButton.ChannelDown:
                    return Resource.Drawable.ic_arrow_downward_black_24dp;
                default:
                    return Resource.Drawable.ic_ok_button;
            }
        }

        /// <summary>
        /// The inverse of RemoteButton.ToString.
        /// </summary>
        public static RemoteButton StringToRemoteButton(string name)
        {
            return (RemoteButton)Enum.Parse(typeof(RemoteButton), name);
        }

        /// <summary>
        /// A device saved before notification actions existed has all five at the default, Home;
        /// it gets the fixed layout VolumeUp, Play, VolumeDown, Home, ChannelUp and true is
        /// returned. The device is not written to the database here.
        /// </summary>
        public static bool IsDeviceOldVersion(RokuDevice device)
        {
            if (device.Action1 == default(RemoteButton) &&
                device.Action2 == default(RemoteButton) &&
                device.Action3 == default(RemoteButton) &&
                device.Action4 == default(RemoteButton) &&
                device.Action5 == default(RemoteButton))
            {
                device.Action1 = RemoteButton.VolumeUp;
                device.Action2 = RemoteButton.Play;
                device.Action3 = RemoteButton.VolumeDown;
                device.Action4 = RemoteButton.Home;
                device.Action5 = RemoteButton.ChannelUp;
                return true;
            }
            return false;
        }
    }
}
