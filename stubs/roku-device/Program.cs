// This program stands in for Roku boxes (Roku's External Control Protocol over HTTP on
// port 8060, and SSDP discovery), so the app can be run here without hardware.
// Usage: roku-device [--ssdp PORT] --device PORT,SERIAL,MODEL [--device ...]

namespace RokuDeviceStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int ssdpPort = -1;
			var devices = new List<(int port, string serial, string model)>();
			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				if (args[i] == "--ssdp" && int.TryParse(value, out int p))
				{
					ssdpPort = p;
					i++;
				}
				else if (args[i] == "--device" && value != null && value.Split(',', 3) is { Length: 3 } parts
					&& int.TryParse(parts[0], out int port))
				{
					devices.Add((port, parts[1], parts[2]));
					i++;
				}
				else
				{
					Console.Error.WriteLine("usage: roku-device [--ssdp PORT] --device PORT,SERIAL,MODEL [--device ...]");
					return 2;
				}
			}
			if (devices.Count == 0)
			{
				Console.Error.WriteLine("usage: roku-device [--ssdp PORT] --device PORT,SERIAL,MODEL [--device ...]");
				return 2;
			}

			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			using (RokuDeviceHost.Start(ssdpPort, devices, Console.Out))
				stop.WaitOne();
			return 0;
		}
	}
}
