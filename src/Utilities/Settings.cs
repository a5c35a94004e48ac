/*
 * Keeps the app's settings in static properties and copies them to and from a private shared
 * preferences file, one key per property named by nameof. A load reads values only when the saved
 * marker is present, and each read falls back to the value already in memory. A save writes the
 * marker together with every property and commits them at once. Anything that reads a setting
 * before a load, as Helpers.IsDarkTheme reads DarkMode, gets the defaults below.
 */
using Android.Content;

namespace RokuRemote.Utilities
{
    /// <summary>
    /// App-wide settings held in memory. LoadAllSettings and SaveAllSettings move them to and
    /// from the "settings" shared preferences; until a load finds stored values the defaults
    /// below apply.
    /// </summary>
    static class Settings
    {
        /// <summary>
        /// Load and save must open the same file, or stored values would never be found again.
        /// </summary>
        private const string PreferencesName = "settings";

        /// <summary>
        /// Written by every save, so its presence tells that settings were stored before.
        /// </summary>
        private const string SavedKey = "SettingsSaved";

        /// <summary>
        /// True once stored settings were found by a load, or written by a save.
        /// </summary>
        public static bool IsLoaded { get; private set; }

        public static bool IntroComplete { get; set; }
        public static bool DarkMode { get; set; }
        public static bool HapticFeedback { get; set; } = true;
        public static bool AutoColorChangeButtons { get; set; } = true;
        public static bool AutoLoad { get; set; }
        public static string AutoLoadIp { get; set; } = "";
        public static bool AutoCloseWidget { get; set; }
        public static bool LargeHsWidget { get; set; }
        public static bool ShowOnscreenWidget { get; set; } = true;
        public static bool AdditionalCommandsAlwaysOpen { get; set; }
        public static bool WeakInternet { get; set; }
        public static string ProOverride { get; set; } = "";
        /// <summary>
        /// Kept as its int value in preferences.
        /// </summary>
        public static WidgetSize WidgetSize { get; set; } = WidgetSize.Normal;

        /// <summary>
        /// Opacity of the floating remote in percent.
        /// </summary>
        public static int WidgetOpacity { get; set; } = 100;

        public static int PreviousX { get; set; }
        public static int PreviousY { get; set; }
        public static int DaysSinceUsed { get; set; }

        public static bool ShowTvCommands { get; set; }
        public static bool ShowSwipePad { get; set; }
        public static bool ShowAdditionalCommands { get; set; }
        public static bool ShowFavorites { get; set; }

        /// <summary>
        /// Nothing stored leaves the values in memory as they are and IsLoaded false.
        /// </summary>
        public static void LoadAllSettings(Context context)
        {
            var prefs = context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
            // Checking the one marker key rather than each setting lets IsLoaded tell a first run
            // from a stored one; on a first run nothing is read.
            if (!prefs.Contains(SavedKey))
            {
                IsLoaded = false;
                return;
            }

            // Passing the current value as the fallback means a key absent from the file keeps
            // what is in memory: if HapticFeedback were missing it would stay at its default true
            // rather than drop to false.
            IntroComplete = prefs.GetBoolean(nameof(IntroComplete), IntroComplete);
            DarkMode = prefs.GetBoolean(nameof(DarkMode), DarkMode);
            HapticFeedback = prefs.GetBoolean(nameof(HapticFeedback), HapticFeedback);
            AutoColorChangeButtons = prefs.GetBoolean(nameof(AutoColorChangeButtons), AutoColorChangeButtons);
            AutoLoad = prefs.GetBoolean(nameof(AutoLoad), AutoLoad);
            // Save writes a null string as an empty one, so a saved null comes back as "" here.
            AutoLoadIp = prefs.GetString(nameof(AutoLoadIp), AutoLoadIp);
            AutoCloseWidget = prefs.GetBoolean(nameof(AutoCloseWidget), AutoCloseWidget);
            LargeHsWidget = prefs.GetBoolean(nameof(LargeHsWidget), LargeHsWidget);
            ShowOnscreenWidget = prefs.GetBoolean(nameof(ShowOnscreenWidget), ShowOnscreenWidget);
            AdditionalCommandsAlwaysOpen = prefs.GetBoolean(nameof(AdditionalCommandsAlwaysOpen), AdditionalCommandsAlwaysOpen);
            WeakInternet = prefs.GetBoolean(nameof(WeakInternet), WeakInternet);
            ProOverride = prefs.GetString(nameof(ProOverride), ProOverride);
            // The stored int is cast back without a range check, so renumbering WidgetSize members
            // would change what values already saved mean.
            WidgetSize = (WidgetSize)prefs.GetInt(nameof(WidgetSize), (int)WidgetSize);
            WidgetOpacity = prefs.GetInt(nameof(WidgetOpacity), WidgetOpacity);
            PreviousX = prefs.GetInt(nameof(PreviousX), PreviousX);
            PreviousY = prefs.GetInt(nameof(PreviousY), PreviousY);
            DaysSinceUsed = prefs.GetInt(nameof(DaysSinceUsed), DaysSinceUsed);
            ShowTvCommands = prefs.GetBoolean(nameof(ShowTvCommands), ShowTvCommands);
            ShowSwipePad = prefs.GetBoolean(nameof(ShowSwipePad), ShowSwipePad);
            ShowAdditionalCommands = prefs.GetBoolean(nameof(ShowAdditionalCommands), ShowAdditionalCommands);
            ShowFavorites = prefs.GetBoolean(nameof(ShowFavorites), ShowFavorites);

            IsLoaded = true;
        }

        /// <summary>
        /// Rewrites every key on each call, not just the changed ones, so one save brings the whole
        /// file in line with memory.
        /// </summary>
        public static void SaveAllSettings(Context context)
        {
            var editor = context.GetSharedPreferences(PreferencesName, FileCreationMode.Private).Edit();

            // The marker goes into the same edit as the values, so it is stored together with them
            // when the edit is committed.
            editor.PutBoolean(SavedKey, true);
            editor.PutBoolean(nameof(IntroComplete), IntroComplete);
            editor.PutBoolean(nameof(DarkMode), DarkMode);
            editor.PutBoolean(nameof(HapticFeedback), HapticFeedback);
            editor.PutBoolean(nameof(AutoColorChangeButtons), AutoColorChangeButtons);
            editor.PutBoolean(nameof(AutoLoad), AutoLoad);
            editor.PutString(nameof(AutoLoadIp), AutoLoadIp ?? "");
            editor.PutBoolean(nameof(AutoCloseWidget), AutoCloseWidget);
            editor.PutBoolean(nameof(LargeHsWidget), LargeHsWidget);
            editor.PutBoolean(nameof(ShowOnscreenWidget), ShowOnscreenWidget);
            editor.PutBoolean(nameof(AdditionalCommandsAlwaysOpen), AdditionalCommandsAlwaysOpen);
            editor.PutBoolean(nameof(WeakInternet), WeakInternet);
            editor.PutString(nameof(ProOverride), ProOverride ?? "");
            editor.PutInt(nameof(WidgetSize), (int)WidgetSize);
            editor.PutInt(nameof(WidgetOpacity), WidgetOpacity);
            editor.PutInt(nameof(PreviousX), PreviousX);
            editor.PutInt(nameof(PreviousY), PreviousY);
            editor.PutInt(nameof(DaysSinceUsed), DaysSinceUsed);
            editor.PutBoolean(nameof(ShowTvCommands), ShowTvCommands);
            editor.PutBoolean(nameof(ShowSwipePad), ShowSwipePad);
            editor.PutBoolean(nameof(ShowAdditionalCommands), ShowAdditionalCommands);
            editor.PutBoolean(nameof(ShowFavorites), ShowFavorites);
            // Commit writes synchronously before returning, so a load straight after sees these
            // values.
            editor.Commit();

            // Set even without an earlier load, since the marker now exists and a later load would
            // find it.
            IsLoaded = true;
        }
    }
}
