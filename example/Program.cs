// The start: hands the app's assembly and the arguments (--data DIR) to the stand-in device,
// which launches the activity marked MainLauncher and reads console commands from stdin.
namespace RokuRemote.Example
{
	public static class Program
	{
		public static int Main(string[] args) =>
			StandIn.DeviceConsole.Run(typeof(RokuRemote.Resource).Assembly, args);
	}
}
