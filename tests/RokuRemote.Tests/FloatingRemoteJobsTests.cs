/*
 * Drives the app's floating remote through AppRun console commands against two loopback boxes,
 * checking what the boxes logged. StartRemote seeds a fresh data folder with one saved box in the
 * app's SQLite database, or reuses an earlier run's folder. It then launches, waits for Online and
 * taps the box twice around the permission dialog so the floating bubble is up. Until polls in 0.2
 * s sleeps for up to 10 s, since requests and screen updates arrive from other threads.
 */
using RokuRemote.Roku.Client;
using SQLite;

namespace RokuRemote.Tests
{
	/// <summary>The floating remote, its sleep timer and its notification, run as a person would.</summary>
	public class FloatingRemoteJobsTests
	{
		/// <summary>The colour the stand-in box paints the Pluto TV icon (74519), which has no colour of its own in the app.</summary>
		private const string PlutoIconColour = "#FF614CBF";

		/// <summary>
		/// Presses every control once; the first Run opens the additional, TV and channels panels
		/// so their buttons are on screen before they are tapped.
		/// </summary>
		[Fact]
		public void EveryButtonPanelAndGestureOfTheFloatingRemoteWorks()
		{
			using var boxes = new Boxes();
			using var run = StartRemote(boxes);
			run.Run("tap collapsed_view", "tap additionalControlsLeft", "tap tvButtonLeft", "tap channelsButtonLeft");
			// Each pair is a console command and the line the Roku Ultra must log for it; null
			// marks a step that only changes the panel. channel_art#2 is 99999, which the box does
			// not list, so its launch is logged as unknown.
			foreach (var (command, sent) in new[] {
				("tap okButton", "keypress Select"), ("tap homeButton", "keypress Home"), ("tap backButton", "keypress Back"),
				("tap upButton", "keypress Up"), ("tap downButton", "keypress Down"), ("tap leftButton", "keypress Left"),
				("tap rightButton", "keypress Right"), ("tap starButton", "keypress Info"), ("tap replayButton", "keypress InstantReplay"),
				("tap searchButton", "keypress Search"), ("tap rewindButton", "keypress Rev"), ("tap playButton", "keypress Play"),
				("tap fastforwardButton", "keypress Fwd"), ("tap powerButton", "keypress Power"), ("tap volUpButton", "keypress VolumeUp"),
				("tap volDownButton", "keypress VolumeDown"), ("tap volMuteButton", "keypress VolumeMute"),
				("tap chanUpButton", "keypress ChannelUp"), ("tap chanDownButton", "keypress ChannelDown"),
				("tap keyboardButton", null), ("text hiddenEditText +a", "keypress Lit_a"), ("text hiddenEditText \"+ \"", "keypress Lit_+"),
				("text hiddenEditText -", "keypress Backspace"), ("tap keyboardButton", null),
				("tap swipeToggleButtonLeft", null), ("fling swipePad 0 -300", "keypress Up"), ("tap swipePad", "keypress Select"),
				("tap channel_art#2", "launch 99999 (unknown)"), ("tap homeButtonSwipe", "keypress Home"), ("tap channel_art#1", "launch 74519") })
			{
				Sends(run, boxes, command, sent);
			}
			// After Pluto TV launched, the buttons and the notification must take that app's icon
			// colour; time is moved on until both show it.
			Assert.True(Until(run, () => run.Run("wait 10", "sleep 0.5", "wait 1", "screen", "notifications") is var seen
				&& seen.Contains("searchButton: ImageButton ic_search tint " + PlutoIconColour) && seen.Contains("colour " + PlutoIconColour)));

			run.Run("tap leftSideChevron", "wait 1");
			Collapsed(run);
			// The bubble is dragged with y going from 200 to 800, and the saved settings file is
			// then expected to hold PreviousY=600.
			run.Run("touch collapsed_view down 50 200", "touch collapsed_view move 300 800", "touch collapsed_view up 300 800");
			Assert.Contains("int PreviousY=600", File.ReadAllText(Path.Combine(run.DataDir, "shared_prefs", "settings.txt")));
			Assert.Contains("[service] ended FloatingWidgetService", run.Run("tap collapsed_view", "tap settingsButtonLeft"));
			Assert.Contains("== activity MainActivity", run.Screen());

			// A second run on the same data folder must reopen all four panels left open, and
			// dropping the bubble at (540, 1900) must end the service.
			using var next = StartRemote(boxes, run.DataDir);
			var panels = next.Run("tap collapsed_view", "screen");
			Assert.All(new[] { "LayoutSwipePad", "additional_commands_layout", "tv_commands_layout", "LayoutSavedChannels" }, p => Assert.Contains(p, panels));
			next.Run("tap leftSideChevron", "wait 1");
			Collapsed(next);
			Assert.Contains("[service] ended FloatingWidgetService",
				next.Run("touch collapsed_view down 300 800", "touch collapsed_view move 540 1900", "touch collapsed_view up 540 1900"));
		}

		[Fact]
		public void RefreshChecksTheBoxAndReportsOneThatStoppedAnswering()
		{
			using var boxes = new Boxes();
			using var run = StartRemote(boxes);
			run.Run("tap collapsed_view", "tap RefreshButton");
			// Once the first refresh finished (label back to Refresh, no spinner), the boxes stop
			// listening, so the next refresh must end in a notification that opens the main
			// screen.
			Assert.True(Until(run, () => run.Screen() is var s && s.Contains("RefreshButton: Button \"Refresh\"\n") && !s.Contains("spinning")));

			boxes.Dispose();
			run.Run("tap RefreshButton");
			Assert.True(Until(run, () => run.Run("notifications").Contains("Oops! This device isn't connected anymore!")));
			Assert.Contains("[activity] started MainActivity", run.Run("notification 1"));
		}

		[Fact]
		public void TheSleepTimerPressesPowerOnceAfterFiveMinutes()
		{
			using var boxes = new Boxes();
			using var run = StartRemote(boxes);
			Assert.Contains("[activity] started TimerPreferenceActivity", run.Run("tap collapsed_view", "tap additionalControlsLeft", "tap alarmButton"));
			run.Run("toggle timerSwitch", "pick timeSelector \"5 Minutes\"", "pick actionSelector Power", "back", "wait 1");
			Collapsed(run);
			// With the earlier wait 1, 60 of the 300 seconds have passed, so 240 remain.
			run.Run("tap collapsed_view", "wait 59");
			Assert.Contains("remote_timer_progress_bar: ProgressBar 240/300", run.Screen());

			// At 290 s nothing has been pressed; 20 s later, past 300, Power must reach the box,
			// and a further minute must not send it again.
			run.Run("wait 230", "sleep 0.5");
			Assert.DoesNotContain("keypress Power", boxes.Log.ToString());
			run.Run("wait 20");
			Assert.True(boxes.Saw("[Roku Ultra] keypress Power"));
			run.Run("wait 60", "sleep 0.5");
			Assert.Equal(1, Count(boxes, "keypress Power"));
		}

		[Fact]
		public void ThePersistentNotificationSellsProToFreeUsersAndSendsTheDeviceActionsForPro()
		{
			using var boxes = new Boxes();
			using (var free = StartRemote(boxes))
			{
				// The free run has notification 481516 posted and its tap opens the purchase
				// screen; the Pro run shows the five seeded actions, and tapping action 5 sends
				// VolumeMute.
				Assert.Contains("[notification] posted 481516", free.Output);
				Assert.Contains("[activity] started ProPurchaseActivity", free.Run("notification 1"));
			}

			using var pro = StartRemote(boxes, pro: true);
			var shown = pro.Run("notifications");
			Assert.All(new[] { "\"Play\"", "\"Home\"", "\"Back\"", "\"Select\"", "\"VolumeMute\"" }, a => Assert.Contains(a, shown));
			pro.Run("notification 1 5");
			Assert.True(boxes.Saw("[Roku Ultra] keypress VolumeMute"));
		}

		/// <summary>A fresh app (the first box saved, Pluto TV and a channel since removed from the box its favourites, past the intro; Pro when asked) or
		/// a restart on DATADIR, whose floating remote is started by tapping the online box, as a person does.</summary>
		private static AppRun StartRemote(Boxes boxes, string dataDir = null, bool pro = false)
		{
			// Not launched yet, so the database can be seeded and billing set before the app reads
			// them.
			var run = new AppRun(dataDir, launch: false);
			if (dataDir == null)
			{
				Directory.CreateDirectory(Path.Combine(run.DataDir, "files"));
				using var db = new SQLiteConnection(Path.Combine(run.DataDir, "files", "rokuremote.db3"));
				db.CreateTable<RokuDevice>();
				// The row points at the first box's live port; 99999 is a favourite the box does
				// not list.
				db.Insert(new RokuDevice { SerialNumber = "YN00AA000001", ModelName = "Roku Ultra", NickName = "Roku Ultra", Endpoint = boxes.Endpoint(0),
					SavedApps = new List<string> { "74519", "99999" }, Action1 = RemoteButton.Play, Action2 = RemoteButton.Home, Action3 = RemoteButton.Back,
					Action4 = RemoteButton.Select, Action5 = RemoteButton.VolumeMute });
			}
			if (pro) run.CallStandIn("StandIn.Billing", "SetPaidForTest", true, new[] { "pro_monthly" });
			run.Launch();
			if (dataDir == null) run.Run("tap intro_next_btn");
			// Free runs show the ad holder and Pro runs don't, so this also waits until the ad
			// state matches pro.
			Assert.True(Until(run, () => run.Screen() is var s && s.Contains("\"Online\"") && s.Contains("adholder") != pro));
			// The first tap raises a permission dialog; after it is accepted, the second tap
			// starts the floating remote.
			run.Run("tap tv#1", "tap dialog:positive", "tap tv#1");
			Assert.Contains("collapsed_view", run.Screen());
			return run;
		}

		/// <summary>Runs the command at a person's pace and, when a request is named, waits until the box got one more of it.</summary>
		private static void Sends(AppRun run, Boxes boxes, string command, string sent)
		{
			// The count is taken before the command, so a line logged by an earlier identical step
			// is not taken for this one.
			var before = sent == null ? 0 : Count(boxes, sent);
			run.Run(command, "sleep 0.3");
			if (sent != null) Assert.True(Until(run, () => Count(boxes, sent) > before), command + " should send " + sent);
		}

		/// <summary>Waits until the panel has slid shut and the bubble shows again (it reappears from a worker thread).</summary>
		private static void Collapsed(AppRun run) =>
			Assert.True(Until(run, () => run.Screen() is var s && s.Contains("collapsed_view") && !s.Contains("layoutExpanded")));

		/// <summary>
		/// Only Roku Ultra lines count; TrimEnd drops a carriage return left before each newline.
		/// </summary>
		private static int Count(Boxes boxes, string request) =>
			boxes.Log.ToString().Split('\n').Count(l => l.TrimEnd() == "[Roku Ultra] " + request);

		/// <summary>
		/// Returns the condition's last value, so on timeout the caller's assertion fails with its
		/// message.
		/// </summary>
		private static bool Until(AppRun run, Func<bool> condition)
		{
			var end = DateTime.UtcNow.AddSeconds(10);
			while (!condition() && DateTime.UtcNow < end) run.Run("sleep 0.2");
			return condition();
		}
	}
}
