// Stand-in for Android.Provider.Settings of Mono.Android: the draw-over-other-apps permission is
// not granted until something starts the system screen that asks for it (the
// ActionManageOverlayPermission intent), where, as a person would, the stand-in grants it.
using Android.Content;
using StandIn;

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionManageOverlayPermission = "android.settings.action.MANAGE_OVERLAY_PERMISSION";

		private static bool _canDrawOverlays;

		public static bool CanDrawOverlays(Context context) => _canDrawOverlays;

		[DeviceBoot]
		private static void Boot()
		{
			_canDrawOverlays = false;
			Device.OtherAppHandlers += intent =>
			{
				if (intent.Action != ActionManageOverlayPermission) return;
				_canDrawOverlays = true;
				Device.Print("settings", "draw over other apps: allowed for " + Device.PackageName);
			};
		}
	}
}
