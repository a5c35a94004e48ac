/*
 * Receives taps on the persistent notification's buttons and keeps the static state that serves
 * them: the current NotificationFactory and the remote that commands go to. Callers must run a
 * StartForeground overload first, since it creates the factory that ChangeNotificationChannel and
 * ChangeToDisconnectNotification reuse. The device overload also sets Remote. OnReceive turns the
 * button name carried in each broadcast back into a RemoteButton and sends the matching command to
 * Remote.
 */
using System;
using Android.Content;
using Android.Graphics;
using RokuRemote.Roku;
using RokuRemote.Utilities;

namespace RokuRemote.Services.Notifications
{
    [BroadcastReceiver(Enabled = true)]
    class NotificationHelperActivity : BroadcastReceiver
    {
        /// <summary>
        /// Channel id passed to every notification builder in NotificationFactory.
        /// </summary>
        public const string CHANNEL = "REMOTECHANNEL";

        /// <summary>
        /// The ids NotificationFactory passes to Notify.
        /// </summary>
        public const int NOTIFICATION_ID = 481516;
        /// <summary>
        /// Kept distinct from NOTIFICATION_ID so a push and the persistent notification can be
        /// shown at the same time.
        /// </summary>
        public const int PUSH_NOTIFICATION_ID = 3842;

        /// <summary>
        /// Null until either StartForeground overload sets it. ChangeNotificationChannel replaces
        /// it when the stored factory has no device.
        /// </summary>
        static NotificationFactory _notificationFactory;

        /// <summary>
        /// The remote used for notification actions. It is set by the device overload of
        /// StartForeground, or by ChangeNotificationChannel when it rebuilds a blank factory, so
        /// OnReceive and PushNotification need one of those calls first.
        /// </summary>
        static RokuRemote.Roku.RokuRemote Remote { get; set; }

        /// <summary>
        /// Sets Remote and a factory backed by the device, then returns the default persistent
        /// notification with actions without posting it.
        /// </summary>
        public static Android.App.Notification StartForeground(Context context, RokuRemote.Roku.RokuRemote remote, bool pro)
        {
            Remote = remote;
            _notificationFactory = new NotificationFactory(context, remote.GetDevice());

            return _notificationFactory.GetDefaultPersistentNotificationWithActions(context, pro);
        }

        /// <summary>
        /// Creates a factory with no device, so a later ChangeNotificationChannel rebuilds it from
        /// its remote argument. Remote is left as it was.
        /// </summary>
        public static Android.App.Notification StartForeground(Context context)
        {
            _notificationFactory = new NotificationFactory(context);

            return _notificationFactory.GetBlankNotification(context);
        }

        /// <summary>
        /// Builds a new factory for each push and leaves the stored one untouched. Remote must
        /// already be set.
        /// </summary>
        public static void PushNotification(Context context,
            string title, string content, Android.App.PendingIntent intent = null)
        {
            var notificationFactory = new NotificationFactory(context, Remote.GetDevice());
            notificationFactory.GetPushNotification(context, title, content, intent);
        }

        /// <summary>
        /// Throws if no StartForeground has run. When the stored factory already has a device,
        /// remote is not used, and the buttons keep that device's action settings.
        /// </summary>
        public static Android.App.Notification ChangeNotificationChannel(Context context, Color color, Bitmap icon, string text, bool pro, RokuRemote.Roku.RokuRemote remote)
        {

            if (_notificationFactory == null)
            {
                throw new Exception("you must start foreground before calling channel change");
            }

            if (_notificationFactory._workingDevice == null)
            {
                Remote = remote;
                _notificationFactory = new NotificationFactory(context, remote.GetDevice());
            }

            return _notificationFactory.UpdateDefaultPersistentNotificationWithActions(context, color, icon, text, pro);
        }

        /// <summary>
        /// Needs a prior StartForeground call so that _notificationFactory is set.
        /// </summary>
        public static void ChangeToDisconnectNotification(Context context)
        {
            _notificationFactory.GetDisconnectPersistentNotification(context);
        }


        public override void OnReceive(Context context, Intent intent)
        {
            // The extra holds the enum name written by NotificationFactory. A button with no case
            // below does nothing.
            var action =
                Helpers.StringToRemoteButton((string)intent.Extras.Get(NotificationHelperActivityConsts.Key));

            // Commands run on a separate task so the receiver returns quickly. The task is not
            // awaited, so a failure stays in it and is never seen here.
            System.Threading.Tasks.Task.Run(async () =>
            {
                switch (action)
                {
                    case RemoteButton.Home:
                        await Remote.Home();
                        break;
                    case RemoteButton.Forward:
                        await Remote.Forward();
                        break;
                    case RemoteButton.Reverse:
                        await Remote.Reverse();
                        break;
                    case RemoteButton.Play:
                        await Remote.Play();
                        break;
                    case RemoteButton.Select:
                        await Remote.Select();
                        break;
                    case RemoteButton.Left:
                        await Remote.Left();
                        break;
                    case RemoteButton.Up:
                        await Remote.Up();
                        break;
                    case RemoteButton.Right:
                        await Remote.Right();
                        break;
                    case RemoteButton.Down:
                        await Remote.Down();
                        break;
                    case RemoteButton.Back:
                        await Remote.Back();
                        break;
                    case RemoteButton.Info:
                        await Remote.Info();
                        break;
                    case RemoteButton.Search:
                        await Remote.Search();
                        break;
                    case RemoteButton.Replay:
                        await Remote.InstantReplay();
                        break;
                    case RemoteButton.Power:
                        await Remote.TvPower();
                        break;
                    case RemoteButton.VolumeUp:
                        await Remote.TvVolUp();
                        break;
                    case RemoteButton.VolumeDown:
                        await Remote.TvVolDown();
                        break;
                    case RemoteButton.VolumeMute:
                        await Remote.TvVolMute();
                        break;
                    case RemoteButton.ChannelUp:
                        await Remote.TvChanUp();
                        break;
                    case RemoteButton.ChannelDown:
                        await Remote.TvChanDown();
                        break;
                }
            });
        }
    }
}
