/*
 * Runs the app's SQLite storage and its floating-remote layout inside this test process, after a
 * static constructor boots StandIn.Device once with the app's resource assembly and a private
 * temporary data directory.
 */
using RokuRemote.Roku.Client;
using RokuRemote.Sql;

namespace RokuRemote.Tests
{
	/// <summary>The app's database and layouts on the stand-in, in this test process.</summary>
	public class StorageAndLayoutTests
	{
		/// <summary>
		/// The GUID in "N" format (32 hex digits, no hyphens) gives every run a fresh directory, so
		/// no earlier database leaks in.
		/// </summary>
		private static readonly string DataDir = Path.Combine(Path.GetTempPath(), "rokuremote-test-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// A static constructor runs before either test, so Application.Context and SqlManager
		/// already have the booted environment.
		/// </summary>
		static StorageAndLayoutTests() => StandIn.Device.Boot(typeof(Resource).Assembly, DataDir);

		[Fact]
		public void ADeviceWithFavouritesAndActionsSurvivesTheDatabase()
		{
			// Init is called before Connection, the order both follow here.
			SqlManager.Instance.Init();
			var db = SqlManager.Instance.Connection();
			db.Insert(new RokuDevice { SerialNumber = "S1", ModelName = "Roku Ultra", NickName = "Den", Endpoint = "http://127.0.0.1:8061/",
				SavedApps = new List<string> { "12", "837" }, Action1 = RemoteButton.Play, Action5 = RemoteButton.ChannelDown });

			var read = db.Table<RokuDevice>().First(d => d.SerialNumber == "S1");
			Assert.Equal(("Den", "http://127.0.0.1:8061/"), (read.NickName, read.Endpoint));
			Assert.Equal(new[] { "12", "837" }, read.SavedApps);
			// Action2 was never set yet reads back as Home, so the test expects Home as its
			// default; Action5 shows the actions are stored independently.
			Assert.Equal((RemoteButton.Play, RemoteButton.Home, RemoteButton.ChannelDown), (read.Action1, read.Action2, read.Action5));
		}

		[Fact]
		public void TheFloatingRemoteLayoutInflatesWithItsPanelsClosed()
		{
			// Inflating with a null root leaves the view detached, which is enough to look up
			// children and their initial visibility.
			var view = Android.Views.LayoutInflater.From(Android.App.Application.Context).Inflate(Resource.Layout.fs_widget, null);

			Assert.IsType<Android.Widget.Button>(view.FindViewById(Resource.Id.okButton));
			Assert.IsType<Android.Widget.RelativeLayout>(view.FindViewById(Resource.Id.swipePad));
			Assert.Equal(Android.Views.ViewStates.Visible, view.FindViewById(Resource.Id.layoutCollapsed).Visibility);
			Assert.Equal(Android.Views.ViewStates.Gone, view.FindViewById(Resource.Id.layoutExpanded).Visibility);
			Assert.Equal(Android.Views.ViewStates.Gone, view.FindViewById(Resource.Id.LayoutSwipePad).Visibility);
		}
	}
}
