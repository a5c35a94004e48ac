/*
 * Drives RokuClient's ECP calls against two local test boxes, checking key presses, app launches
 * and queries, device reads and discovery, then how each call reports a box that cannot be
 * reached.
 */
using RokuRemote.Roku.Client;

namespace RokuRemote.Tests
{
	/// <summary>The app's ECP client against the stand-in boxes.</summary>
	public class RokuClientTests
	{
		[Fact]
		public async Task CommandsQueriesAndDiscoveryReachTheBoxes()
		{
			using var boxes = new Boxes();
			var ultra = boxes.Endpoint(0);

			Assert.True(await RokuClient.PressKey(ultra, "Lit_a"));
			Assert.True(boxes.Saw("[Roku Ultra] keypress Lit_a"));
			Assert.True(await RokuClient.LaunchApp(ultra, "12"));
			// The test expects an app id the box does not list to report false rather than throw.
			Assert.False(await RokuClient.LaunchApp(ultra, "999"));

			var apps = await RokuClient.ListDeviceApps(ultra);
			Assert.Contains(apps, a => a.Id == "12" && a.Name == "Netflix");
			Assert.Equal("Netflix", (await RokuClient.GetCurrentApp(ultra)).App.Name);
			await RokuClient.PressKey(ultra, "Home");
			// After Home no app is running, so the current app comes back with a null Id.
			Assert.Null((await RokuClient.GetCurrentApp(ultra)).App.Id);

			var device = await RokuClient.ReadDevice(boxes.Endpoint(1));
			Assert.Equal(("YN00AA000002", "Roku Express", boxes.Endpoint(1)), (device.SerialNumber, device.ModelName, device.Endpoint));

			var partial = new List<int>();
			var found = await RokuClient.DiscoverAsync(l => partial.Add(l.Count), null, "239.255.255.250", 1900, 2);
			// Both sides are sorted because discovery may find the boxes in either order.
			Assert.Equal(new[] { boxes.Endpoint(0), boxes.Endpoint(1) }.OrderBy(e => e), found.Select(d => d.Endpoint).OrderBy(e => e));
			// The callback fires once per new box with the list size so far, giving 1 then 2.
			Assert.Equal(new[] { 1, 2 }, partial);
		}

		[Fact]
		public async Task AnUnreachableBoxFailsEachCallItsOwnWay()
		{
			// Nothing listens on loopback port 1, so every connection is refused.
			var nowhere = "http://127.0.0.1:1/";
			Assert.False(await RokuClient.PressKey(nowhere, "Home"));
			Assert.Null(await RokuClient.ListDeviceApps(nowhere));
			Assert.Null(await RokuClient.GetCurrentApp(nowhere));
			// Unlike the other calls, ReadDevice lets the failure escape as an exception.
			await Assert.ThrowsAnyAsync<Exception>(() => RokuClient.ReadDevice(nowhere));
		}
	}
}
