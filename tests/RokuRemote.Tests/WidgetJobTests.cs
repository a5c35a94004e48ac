/*
 * Seeds two saved boxes into the app's database file before the app launches, then drives the
 * collapsed and full home-screen widgets with text commands. It checks which box each widget's
 * keys reach, that each widget keeps its own box, that the box picked last is written to every
 * WidgetDeviceObject row, and that a widget opens MainActivity.
 */
using RokuRemote.Roku.Client;
using RokuRemote.Sql;
using SQLite;

namespace RokuRemote.Tests
{
	/// <summary>Both home-screen widgets on the stand-in's home screen, which drives the
	/// providers' own OnUpdate and OnReceive, against two saved boxes.</summary>
	public class WidgetJobTests
	{
		[Fact]
		public void BothWidgetsSendKeysPickTheirBoxAndLaunchItsFavourite()
		{
			using var boxes = new Boxes();
			// Launch is held back so the database can be written first.
			using var run = new AppRun(launch: false);
			var file = Path.Combine(run.DataDir, "files", "rokuremote.db3");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// The using block closes the connection before Launch, so the app opens the file
			// alone.
			using (var db = new SQLiteConnection(file))
			{
				db.CreateTable<RokuDevice>();
				db.Insert(new RokuDevice { SerialNumber = "YN00AA000001", ModelName = "Roku Ultra", NickName = "Den", Endpoint = boxes.Endpoint(0) });
				// Only the second box has a favourite, 837, which the favourites step later
				// launches.
				db.Insert(new RokuDevice { SerialNumber = "YN00AA000002", ModelName = "Roku Express", NickName = "Bedroom", Endpoint = boxes.Endpoint(1), SavedApps = new List<string> { "837" } });
			}
			run.Launch();
			run.Run("tap intro_next_btn");

			Assert.Contains("deviceName: TextView \"Den\"", run.Run("widget add CollapsedWidgetProvider", "widgets"));
			run.Run("widget tap 1 selectBTN", "widget tap 1 tv_control", "widget tap 1 powerBTN", "widget tap 1 returnButton", "widget tap 1 additional_controls", "widget tap 1 playBTN", "widget tap 1 returnButton");
			Assert.True(boxes.Saw("[Roku Ultra] keypress Select") && boxes.Saw("[Roku Ultra] keypress Power") && boxes.Saw("[Roku Ultra] keypress Play"));
			// Renames the first box (the Ultra) to Lounge through the app.
			run.Run("widget tap 1 listButton", "tap img#1", "text deviceDisplayName Lounge", "back");
			// Picking item 1 then item 2 leaves widget 1 on Bedroom.
			var picked = run.Run("widget item 1 device_list 1", "widget item 1 device_list 2", "widgets");
			Assert.DoesNotContain("[crash]", picked);
			Assert.Contains("deviceName: TextView \"Bedroom\"", picked);
			run.Run("widget tap 1 favorites", "widget item 1 favorites_list 1", "widget tap 1 returnButton");
			Assert.True(boxes.Saw("[Roku Express] launch 837"));

			run.Run("tap action_settings", "toggle largeHsWidget", "back");
			var full = run.Run("widget add FullWidgetProvider", "widgets");
			Assert.Contains("widget 2 FullWidgetProvider layout widget_full_large", full);
			// Cutting at "widget 2 " confines the check to the new widget, which starts on the
			// Ultra while widget 1 stays on Bedroom.
			Assert.Contains("deviceName: TextView \"Lounge\"", full.Substring(full.IndexOf("widget 2 ")));
			run.Run("widget tap 1 tv_control", "widget tap 1 powerBTN", "widget tap 1 returnButton");
			Assert.True(boxes.Saw("[Roku Express] keypress Power"));
			// Widget 2 sends VolumeUp to the Ultra, then switches to the Express and sends Rev
			// there.
			run.Run("widget tap 2 volumeUp", "widget tap 1 homeBTN", "widget tap 2 listButton", "widget item 2 device_list 2", "widget tap 2 reverseBTN");
			Assert.True(boxes.Saw("[Roku Ultra] keypress VolumeUp") && boxes.Saw("[Roku Express] keypress Home") && boxes.Saw("[Roku Express] keypress Rev"));
			using (var db = new SQLiteConnection(file))
			{
				// Both widgets now point at the Express, so every saved row must hold its
				// endpoint.
				Assert.All(db.Table<WidgetDeviceObject>().ToList(), w => Assert.Equal(boxes.Endpoint(1), w.Endpoint));
			}
			Assert.Contains("started MainActivity", run.Run("widget tap 2 openAppButton"));
		}
	}
}
