using RokuRemote.Roku.Client;

namespace RokuRemote.Tests
{
	/// <summary>Rules the jobs rest on: the name and favourites of a saved box.</summary>
	public class RokuDeviceRulesTests
	{
		[Fact]
		public void AnEmptyNicknameFallsBackToTheModelAndFavouritesAreAlwaysAList()
		{
			var device = new RokuDevice { ModelName = "Roku Ultra", NickName = "" };
			Assert.Equal("Roku Ultra", device.NickName);
			device.NickName = null;
			Assert.Null(device.NickName);
			Assert.Empty(device.SavedApps);
			device.SavedApps = new List<string> { "12" };
			device.SavedApps.Add("13");
			Assert.Equal(new[] { "12" }, device.SavedApps);
		}
	}
}
