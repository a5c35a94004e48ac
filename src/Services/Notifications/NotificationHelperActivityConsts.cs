/*
 * String constants for notification intents; Key names the extra that carries a button name from
 * each notification action to OnReceive.
 */
using System;

namespace RokuRemote.Services.Notifications {
    class NotificationHelperActivityConsts {
        public const string Key = "Action";
        public const string Left = "Left";
        public const string Right = "Right";
        public const string Center = "Center";
        public const string Play = "Play";
        public const string Home = "Home";
    }
}
