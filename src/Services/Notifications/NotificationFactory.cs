/*
 * Builds the app's notifications and posts them through one NotificationManagerCompat. Every
 * builder starts in NotificationBuilder, which sets the channel, small icon, visibility and
 * priority. For persistent notifications, BuildPersistentNotification then adds the title, text,
 * large icon, color and ongoing flag. GetPersistentNotificationWithActions goes on to add either
 * five remote-button actions with a media style, or a tap that opens ProPurchaseActivity. The
 * blank and default methods only return what they build, while the update, disconnect and push
 * methods also post it. The persistent and disconnect notifications share one id, so each replaces
 * the one shown before it.
 */
using Android.App;
using Android.Content;
using RokuRemote.Roku.Client;
using RokuRemote.Activities;
using Android.Widget;
using Android.Graphics;
using RokuRemote.Utilities;
using System.Runtime;
using Android.OS;
using Android.Support.V4.Media.Session;
using Android.Support.V4.App;
using Android.Support.V4.Media;
using Android.Support.Design;
using Android.Runtime;

namespace RokuRemote.Services.Notifications
{
    class NotificationFactory
    {
        /// <summary>
        /// Posts each built notification, replacing any earlier notification that has the same id.
        /// </summary>
        readonly Android.Support.V4.App.NotificationManagerCompat _notificationManager;
        /// <summary>
        /// Device whose five action settings fill the pro buttons. It stays null when the
        /// context-only constructor is used, and ChangeNotificationChannel checks for that null to
        /// rebuild the factory with a device.
        /// </summary>
        public readonly RokuDevice _workingDevice;
        /// <summary>
        /// One media session serves every build, since each session lives until it is released.
        /// </summary>
        private static MediaSessionCompat _mediaSession;

        public NotificationFactory(Context context, RokuDevice device)
        {
            _notificationManager = Android.Support.V4.App.NotificationManagerCompat.From(context);
            _workingDevice = device;
        }

        /// <summary>
        /// Leaves _workingDevice null, so only notifications without pro actions can be built until
        /// a factory with a device replaces this one.
        /// </summary>
        public NotificationFactory(Context context)
        {
            _notificationManager = Android.Support.V4.App.NotificationManagerCompat.From(context);
        }

        /// <summary>
        /// Default priority with no title or text, and it is not posted here; it is only returned
        /// to the caller.
        /// </summary>
        public Notification GetBlankNotification(Context context)
        {
            return NotificationBuilder(context, NotificationPriority.Default).Build();
        }

        /// <summary>
        /// Empty text and a null icon, so BuildPersistentNotification falls back to the default
        /// large image, with the basic purple color. The notification is built but not posted here.
        /// </summary>
        public Notification GetDefaultPersistentNotificationWithActions(Context context, bool pro)
        {
            return GetPersistentNotificationWithActions(context, Helpers.BasicPurple, null, "", "Numote - Remote For Roku", pro).Build();
        }

        /// <summary>
        /// Posting under NOTIFICATION_ID replaces the persistent notification already shown, so the
        /// new color, icon and text appear in its place.
        /// </summary>
        public Notification UpdateDefaultPersistentNotificationWithActions(Context context, Color color, Bitmap icon, string text, bool pro)
        {
            var notif = GetPersistentNotificationWithActions(context, color, icon, text, "Numote - Remote For Roku", pro).Build();
            _notificationManager.Notify(NotificationHelperActivity.NOTIFICATION_ID, notif);

            return notif;
        }

        /// <summary>
        /// Has no actions and no media style, and tapping it opens MainActivity. It is posted under
        /// the same id, so it takes the place of the persistent notification with actions.
        /// </summary>
        public Notification GetDisconnectPersistentNotification(Context context)
        {
            var builder = BuildPersistentNotification(context, Helpers.BasicPurple, null, $"Oops! This device isn't connected anymore! Please click here to choose another device.", "Numote - Remote For Roku");
            var intent = new Intent(context, typeof(MainActivity));
            var pending = PendingIntent.GetActivity(context, 3, intent, 0);
            builder.SetContentIntent(pending);

            var notif = builder.Build();

            _notificationManager.Notify(NotificationHelperActivity.NOTIFICATION_ID, notif);

            return notif;
        }

        public Notification GetPushNotification(Context context, string title, string content, PendingIntent intent)
        {
            // High is the only priority used here that NotificationBuilder leaves with sound and
            // vibration, so push notifications can alert the user.
            var builder = NotificationBuilder(context, NotificationPriority.High);
            builder.SetContentTitle(title)
                   .SetContentText(content);
            // With a null intent the notification has no tap target.
            if (intent != null)
            {
                builder.SetContentIntent(intent);
            }

            var notif = builder.Build();

            // Uses a separate id, so a push is shown beside the persistent notification instead of
            // replacing it.
            _notificationManager.Notify(NotificationHelperActivity.PUSH_NOTIFICATION_ID, notif);

            return notif;
        }

        /// <summary>
        /// The pro branch reads Action1 to Action5 from _workingDevice, so it needs a factory that
        /// was built with a device.
        /// </summary>
        private NotificationCompat.Builder GetPersistentNotificationWithActions(Context context, Color color, Bitmap icon, string content, string title, bool pro)
        {
            var builder = BuildPersistentNotification(context, color, icon, content, title);

            // The media session is made on the first build and kept, so MediaStyle can be given
            // its token on every build.
            var mediaSession = _mediaSession ??= new MediaSessionCompat(context.ApplicationContext, "session");

            // The title and content go into the session's metadata only when Helpers.IsVersion11()
            // returns true.
            if (Helpers.IsVersion11())
            {
                var metadataBuilder = new MediaMetadataCompat.Builder();

                metadataBuilder.PutString(MediaMetadataCompat.MetadataKeyTitle, title);
                metadataBuilder.PutString(MediaMetadataCompat.MetadataKeyArtist, content);

                mediaSession.SetMetadata(metadataBuilder.Build());
            }

            if (pro)
            {
                // Each button's enum name serves as both the action label and the extra sent back.
                // OnReceive turns it back into a button with Helpers.StringToRemoteButton.
                var action1 = _workingDevice.Action1.ToString();
                var action2 = _workingDevice.Action2.ToString();
                var action3 = _workingDevice.Action3.ToString();
                var action4 = _workingDevice.Action4.ToString();
                var action5 = _workingDevice.Action5.ToString();

                // These intents target the NotificationHelperActivity receiver and are sent as
                // broadcasts, so a tap reaches its OnReceive. UpdateCurrent replaces the extras of
                // an existing matching PendingIntent, so a changed action setting takes effect on
                // the next build.
                var action1Intent = new Intent(context, typeof(NotificationHelperActivity));
                action1Intent.PutExtra(NotificationHelperActivityConsts.Key, action1);
                // Request codes 0 to 4 keep the five broadcasts separate. They differ only in
                // their extras, which filterEquals ignores.
                var pendingAction1Intent = PendingIntent.GetBroadcast(context, 0, action1Intent, PendingIntentFlags.UpdateCurrent);

                var action2Intent = new Intent(context, typeof(NotificationHelperActivity));
                action2Intent.PutExtra(NotificationHelperActivityConsts.Key, action2);
                var pendingAction2Intent = PendingIntent.GetBroadcast(context, 1, action2Intent, PendingIntentFlags.UpdateCurrent);

                var action3Intent = new Intent(context, typeof(NotificationHelperActivity));
                action3Intent.PutExtra(NotificationHelperActivityConsts.Key, action3);
                var pendingAction3Intent = PendingIntent.GetBroadcast(context, 2, action3Intent, PendingIntentFlags.UpdateCurrent);

                var action4Intent = new Intent(context, typeof(NotificationHelperActivity));
                action4Intent.PutExtra(NotificationHelperActivityConsts.Key, action4);
                var pendingAction4Intent = PendingIntent.GetBroadcast(context, 3, action4Intent, PendingIntentFlags.UpdateCurrent);

                var action5Intent = new Intent(context, typeof(NotificationHelperActivity));
                action5Intent.PutExtra(NotificationHelperActivityConsts.Key, action5);
                var pendingAction5Intent = PendingIntent.GetBroadcast(context, 4, action5Intent, PendingIntentFlags.UpdateCurrent);

                // Actions are indexed in the order they are added, so compact-view indices 0, 1
                // and 2 show Action1, Action2 and Action3. Action4 and Action5 appear only in the
                // expanded view.
                builder.AddAction(Helpers.GetResourceFromRemoteButton(_workingDevice.Action1), action1, pendingAction1Intent)
               .AddAction(Helpers.GetResourceFromRemoteButton(_workingDevice.Action2), action2, pendingAction2Intent)
               .AddAction(Helpers.GetResourceFromRemoteButton(_workingDevice.Action3), action3, pendingAction3Intent)
               .AddAction(Helpers.GetResourceFromRemoteButton(_workingDevice.Action4), action4, pendingAction4Intent)
               .AddAction(Helpers.GetResourceFromRemoteButton(_workingDevice.Action5), action5, pendingAction5Intent)
               .SetStyle(new Android.Support.V4.Media.App.NotificationCompat.MediaStyle()
                    .SetShowActionsInCompactView(0, 1, 2)
                    .SetMediaSession(mediaSession.SessionToken));

                // In pro mode, tapping the body opens MainActivity.
                var intent = new Intent(context, typeof(MainActivity));
                var pending = PendingIntent.GetActivity(context, 6, intent, PendingIntentFlags.UpdateCurrent);
                builder.SetContentIntent(pending);
            }
            else
            {
                // Without pro, no buttons or media style are added, and a tap opens
                // ProPurchaseActivity.
                var intent = new Intent(context, typeof(ProPurchaseActivity));
                var pending = PendingIntent.GetActivity(context, 5, intent, PendingIntentFlags.UpdateCurrent);
                builder.SetContentIntent(pending);
            }

            return builder;
        }

        private NotificationCompat.Builder BuildPersistentNotification(Context context, Color color, Bitmap icon, string content, string title)
        {
            var builder = NotificationBuilder(context, NotificationPriority.Default);

            // The ongoing flag keeps the user from swiping the notification away. A null icon
            // falls back to the default large image from resources.
            builder.SetContentTitle(title)
                   .SetContentText(content)
                   .SetLargeIcon(icon ?? Helpers.GetBasicLargeImageFromResources(context))
                   .SetColor(color)
                   .SetOngoing(true);

            return builder;
        }

        private NotificationCompat.Builder NotificationBuilder(Context context, NotificationPriority priority)
        {
            // Every notification built here uses the CHANNEL id from NotificationHelperActivity.
            var builder = new NotificationCompat.Builder(context, NotificationHelperActivity.CHANNEL);

            builder.SetSmallIcon(Resource.Drawable.ic_notif_icon)
                   .SetVisibility((int)NotificationVisibility.Public)
                   .SetPriority((int)priority);
            // Low, Min and Default lose sound and vibration, while High keeps them. For example,
            // the persistent notification built with Default is silent, but a push built with High
            // is not.
            if ((int)priority == NotificationCompat.PriorityLow ||
                (int)priority == NotificationCompat.PriorityMin ||
                priority == NotificationPriority.Default)
            {
                builder.SetSound(null)
                       .SetVibrate(null);
            }

            return builder;
        }
    }
}
