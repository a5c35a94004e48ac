/*
 * Runs main-screen tasks from a fresh start through AppRun console commands, most against two
 * loopback boxes found by discovery. StartPastIntro gives a run on the main screen, SaveFirstFound
 * saves the first box listed, Until polls the screen in 0.2 s sleeps for up to 15 s, and Saved
 * reads the rows the app wrote to its SQLite database. Several tests start a second AppRun on the
 * first one's data folder to check what was kept.
 */
using System.Net;
using System.Net.Sockets;
using RokuRemote.Roku.Client;
using SQLite;

namespace RokuRemote.Tests
{
	/// <summary>The main-screen jobs, each run from the app's start as a person would.</summary>
	public class MainScreenJobsTests
	{
		[Fact]
		public void TheIntroShowsOnceAndNextOpensTheMainScreen()
		{
			using var run = new AppRun();
			Assert.Contains("intro_next_btn: Button \"Next\"", run.Screen());
			run.Run("tap intro_next_btn");
			Assert.Contains("== target \"Add your Roku\" over MainActivity ==", run.Screen());

			// A second run on the same data folder must skip the intro and open the main screen
			// directly.
			using var again = new AppRun(run.DataDir);
			Assert.DoesNotContain("IntroActivityV2", again.Output);
			Assert.Contains("over MainActivity ==", again.Screen());
		}

		[Fact]
		public void SavedBoxesShowTheirNameIconAndRealOnlineState()
		{
			using var boxes = new Boxes();
			using var run = StartPastIntro();
			Assert.Contains("tv: TextView \"Oops! Looks like you don't", run.Screen());
			// With no box saved, tapping the list's only item prints nothing.
			Assert.Equal("", run.Run("tap tv#1"));

			SaveFirstFound(run);
			run.Run("text deviceDisplayName Living Room Television", "back");
			var screen = Until(run, "status: TextView \"Online\"");
			Assert.Contains("status: TextView \"Online\"", screen);
			// The name is expected to break after its first word on screen.
			Assert.Contains("tv: TextView \"Living\\nRoom Television\"", screen);
			Assert.Contains("icon: ImageView roku_ultra_v2_redo", screen);

			boxes.Dispose();
			// The boxes have stopped listening, so a pull to refresh must turn the status to
			// Offline.
			run.Run("fling swipeRefreshLayout 0 600");
			Assert.Contains("status: TextView \"Offline\"", Until(run, "\"Offline\""));
		}

		[Fact]
		public void DiscoverySavesOneBoxAndTheFreeVersionRefusesASecond()
		{
			using var boxes = new Boxes();
			using var run = StartPastIntro();
			run.Run("tap fab");
			// Both boxes answer discovery; once Roku Ultra is saved it is no longer listed, and in
			// the free version picking Roku Express gives an alert whose negative button returns
			// to the main screen and whose positive button opens the purchase screen, still with
			// one row saved.
			Assert.Contains("tv: TextView \"Roku Ultra\"", Until(run, "\"Roku Express\""));
			Assert.Contains("[activity] started DeviceSettingsActivityV2", run.Run("tap tv#1"));
			Assert.Equal("YN00AA000001", Saved(run).Single().SerialNumber);

			run.Run("back", "tap fab");
			Assert.DoesNotContain("\"Roku Ultra\"", Until(run, "\"Roku Express\""));
			Assert.Contains("[dialog] Alert!: The free version of this app only allows One device", run.Run("tap tv#1"));
			Assert.Contains("== activity MainActivity", run.Run("tap dialog:negative", "screen"));
			run.Run("tap fab");
			Until(run, "\"Roku Express\"");
			Assert.Contains("[activity] started ProPurchaseActivity", run.Run("tap tv#1", "tap dialog:positive"));
			Assert.Single(Saved(run));
		}

		[Fact]
		public void WithNoBoxFoundAnAddressIsAddedByHandOnce()
		{
			// A bound UDP socket that never replies, so discovery finds no box and offers the
			// manual entry.
			using var silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
			Environment.SetEnvironmentVariable("ROKU_DISCOVERY_ADDRESS", silent.Client.LocalEndPoint.ToString());
			using var run = StartPastIntro();
			string AddByHand()
			{
				run.Run("tap fab");
				Until(run, "Tap here to manually add a device.");
				Assert.Contains("[dialog] Manual Configuration", run.Run("tap tv#1"));
				return run.Run("text dialog:view 127.0.0.1:8061", "tap dialog:positive");
			}

			Assert.Contains("[activity] started DeviceSettingsActivityV2", AddByHand());
			// The typed host:port is stored as an http URL with a trailing slash.
			Assert.Equal("http://127.0.0.1:8061/", Saved(run).Single().Endpoint);
			run.Run("back");
			Assert.Contains("[toast] A device with this ip address already exists!", AddByHand());
			Assert.Single(Saved(run));
			Environment.SetEnvironmentVariable("ROKU_DISCOVERY_ADDRESS", null);
		}

		[Fact]
		public void DeviceSettingsRenameFavouritesPremiumAndDelete()
		{
			using var boxes = new Boxes();
			using var run = StartPastIntro();
			SaveFirstFound(run);
			run.Run("sleep 1", "tap setFavoriteChannels");
			Until(run, "channelsListGrid: RecyclerView 8 items");
			// The grid lists the box's apps; the fourth pick is refused because at most three are
			// kept, and all five notification actions are disabled in the free version.
			var picks = run.Run("tap channel_art#1", "tap channel_art#2", "tap channel_art#3", "tap channel_art#4");
			Assert.Contains("[toast] You can only have 3 channels saved.", picks);
			var screen = run.Run("tap closeChannelGrid", "screen");
			Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(screen, @"notificationAction\d: ImageButton \S+ \[disabled\]").Count);

			run.Run("text deviceDisplayName Den", "back");
			Assert.Equal(("Den", 3), (Saved(run)[0].NickName, Saved(run)[0].SavedApps.Count));
			var premium = run.Run("tap img", "text deviceDisplayName X", "text deviceDisplayName -", "tap premiumBtn");
			Assert.Contains("[activity] started ProPurchaseActivity", premium);
			Assert.Equal("Roku Ultra", Saved(run)[0].NickName);
			run.Run("back", "tap img", "tap fabDelete");
			Assert.Empty(Saved(run));
		}

		[Fact]
		public void AppSettingsPersistTheFreeOnesAreLockedAndNoWidgetMeansNoAutoLoad()
		{
			using var run = StartPastIntro();
			// Free settings are toggled; dark mode is refused without a dialog, and support and
			// privacy open an email chooser and a web page.
			var changes = run.Run("tap action_settings", "toggle hapticFeedback", "toggle autoCloseWidget", "toggle additionalCommandsAlwaysOpen",
				"toggle toggleButtonColorChange", "toggle autoLoad", "toggle largeHsWidget", "pick widgetSize Large",
				"toggle darkMode", "tap widgetOpacity", "tap support", "tap privacy", "back");
			Assert.Contains("[preference] darkMode is disabled", changes);
			Assert.DoesNotContain("[dialog]", changes);
			Assert.Contains("[intent] chooser \"Send Email\": Intent { act=android.intent.action.SENDTO dat=mailto:", changes);
			Assert.Contains("[intent] Intent { act=android.intent.action.VIEW dat=http://", changes);

			// A Pro run on the same data must show every toggle as the free run left it.
			using var pro = new AppRun(run.DataDir, launch: false);
			pro.CallStandIn("StandIn.Billing", "SetPaidForTest", true, new[] { "pro_annual" });
			pro.Launch();
			pro.Run("back");
			// The first back closes the tap target; settings are reopened only once the ad holder
			// is gone.
			Until(pro, "menu action_settings", s => !s.Contains("adholder"));
			var reopened = pro.Run("tap action_settings", "screen");
			// Each pattern must match a whole line, with (?m) anchors and an optional carriage
			// return.
			foreach (var shown in new[] { "hapticFeedback: .* off", "autoCloseWidget: .* on", "additionalCommandsAlwaysOpen: .* on",
				"toggleButtonColorChange: .* off", "autoLoad: .* on", "largeHsWidget: .* on", "widgetSize: .* value \"Large\"" })
				Assert.Matches($@"(?m)^\s*{shown}\r?$", reopened);
			// Turning the widget off must show autoLoad as off.
			Assert.Matches(@"(?m)^\s*autoLoad: .* off\r?$", pro.Run("toggle showWidget", "back", "tap action_settings", "screen"));
		}

		[Fact]
		public void PurchaseAsksBillingWhichAnswersUnpaidSoTheAppStaysFree()
		{
			using var run = StartPastIntro();
			var screen = run.Run("tap action_settings", "tap proButton", "screen");
			Assert.Contains("feature_list_rv: RecyclerView 6 items", screen);
			Assert.Contains("title: TextView \"Unlimited Devices\"", screen);
			Assert.Contains("[billing] purchase pro_annual (Subscription): not bought", run.Run("tap upgrade_btn", "sleep 0.5"));
			screen = run.Screen();
			Assert.Contains("== activity ProPurchaseActivity", screen);
			Assert.Contains("upgrade_btn: Button \"Purchase Now\"", screen);
			// The flag is read from this run's own copy of the app assembly, so it reflects this
			// run's static state.
			Assert.True((bool)run.App.GetType("RokuRemote.Utilities.AdStateManager").GetProperty("IsShown").GetValue(null));
		}

		[Fact]
		public void AutoLoadOpensTheLastBoxOnStartAndOnLeavingUnlessASettingsScreenWasOpened()
		{
			using var boxes = new Boxes();
			using var run = StartPastIntro();
			SaveFirstFound(run);
			run.Run("back", "tap action_settings", "toggle autoLoad", "back");
			Until(run, "status: TextView \"Online\"");
			// The first tap asks for a permission, later taps start the service; leaving through
			// the floating remote's settings and the app settings must not start it again, a plain
			// back must, and a new run starts it on its own.
			Assert.Contains("[dialog] Permission needed", run.Run("tap tv#1"));
			Assert.Contains("[service] started FloatingWidgetService", run.Run("tap dialog:positive", "tap tv#1"));

			Assert.DoesNotContain("started FloatingWidgetService", run.Run("tap collapsed_view", "tap settingsButtonLeft", "tap action_settings", "back"));
			Assert.Contains("[service] started FloatingWidgetService", run.Run("back"));

			using var again = new AppRun(run.DataDir);
			Assert.Contains("[service] started FloatingWidgetService", again.Output);
			again.Run("tap collapsed_view", "tap homeButton");
			Assert.True(boxes.Saw("[Roku Ultra] keypress Home"));
		}

		/// <summary>A new run past the intro, its tap target closed: the main screen.</summary>
		private static AppRun StartPastIntro()
		{
			var run = new AppRun();
			run.Run("tap intro_next_btn", "back");
			return run;
		}

		/// <summary>Saves the first box discovery lists (Roku Ultra answers first); its settings screen opens.</summary>
		private static void SaveFirstFound(AppRun run)
		{
			run.Run("tap fab");
			// tv#1 is the first list item; the wait ensures Roku Ultra is listed before the tap.
			Until(run, "tv: TextView \"Roku Ultra\"");
			run.Run("tap tv#1");
		}

		/// <summary>The screen once it shows the text, and passes the other check if any (discovery listens 10 s).</summary>
		private static string Until(AppRun run, string text, Func<string, bool> also = null)
		{
			var end = DateTime.UtcNow.AddSeconds(15);
			string screen;
			while (!((screen = run.Screen()).Contains(text) && (also?.Invoke(screen) ?? true)) && DateTime.UtcNow < end) run.Run("sleep 0.2");
			return screen;
		}

		private static List<RokuDevice> Saved(AppRun run)
		{
			// A read-only connection, opened fresh on each call, gives the rows the app has
			// written so far.
			using var db = new SQLiteConnection(Path.Combine(run.DataDir, "files", "rokuremote.db3"), SQLiteOpenFlags.ReadOnly);
			return db.Table<RokuDevice>().ToList();
		}
	}
}
