// Stand-in for Android.Provider.Settings of Mono.Android: the draw-over-other-apps permission is
// not granted until something starts the system screen that asks for it (the
// ActionManageOverlayPermission intent), where, as a person would, the stand-in grants it. The
// grant is kept in the data folder, so a new start on the same folder still has it, as on Android.
using System.IO;
using Android.Content;
using StandIn;

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionManageOverlayPermission = "android.settings.action.MANAGE_OVERLAY_PERMISSION";

		private static string GrantFile => Path.Combine(Device.DataDir, "overlay_permission");

		public static bool CanDrawOverlays(Context context) => File.Exists(GrantFile);

		[DeviceBoot]
		private static void Boot()
		{
			Device.OtherAppHandlers += intent =>
			{
				if (intent.Action != ActionManageOverlayPermission) return;
				File.WriteAllText(GrantFile, Device.PackageName);
				Device.Print("settings", "draw over other apps: allowed for " + Device.PackageName);
			};
		}
	}
}
