using System.Reflection;
using System.Runtime.Loader;
using RokuDeviceStandIn;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RokuRemote.Tests
{
	/// <summary>
	/// One run of the app on the stand-in phone, as a fresh process would have it: the app and the
	/// stand-in are loaded into their own load context, so no static state of an earlier run is
	/// seen. Commands are the device console's.
	/// </summary>
	public sealed class AppRun : IDisposable
	{
		private static readonly string BinDir = AppContext.BaseDirectory;
		private readonly Type _device;
		private readonly Type _console;
		private readonly StringWriter _out = new StringWriter();

		public string DataDir { get; }
		public Assembly App { get; }

		public AppRun(string dataDir = null, bool launch = true)
		{
			DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "rokuremote-test-" + Guid.NewGuid().ToString("N"));
			var context = new RunContext();
			App = context.LoadFromAssemblyPath(Path.Combine(BinDir, "RokuRemote.dll"));
			var stubs = context.LoadFromAssemblyPath(Path.Combine(BinDir, "Android.Stubs.dll"));
			_device = stubs.GetType("StandIn.Device");
			_console = stubs.GetType("StandIn.DeviceConsole");
			_device.GetProperty("Out").SetValue(null, _out);
			_device.GetMethod("Boot").Invoke(null, new object[] { App, DataDir });
			if (launch)
			{
				Launch();
			}
		}

		public void Launch() => _device.GetMethod("Launch").Invoke(null, null);

		/// <summary>Runs console commands; returns what they printed.</summary>
		public string Run(params string[] commands)
		{
			var start = _out.GetStringBuilder().Length;
			foreach (var c in commands)
			{
				_console.GetMethod("Execute").Invoke(null, new object[] { c });
			}
			return _out.GetStringBuilder().ToString(start, _out.GetStringBuilder().Length - start);
		}

		public string Screen() => Run("screen");

		/// <summary>Everything printed since the boot.</summary>
		public string Output => _out.ToString();

		/// <summary>Calls a public static member of the stand-in, e.g. the billing hook of a test.</summary>
		public object CallStandIn(string type, string method, params object[] args) =>
			_device.Assembly.GetType(type).GetMethod(method).Invoke(null, args);

		/// <summary>Lets real time pass (network work) until the text appears in the output.</summary>
		public bool WaitFor(string text, double seconds = 10)
		{
			var end = DateTime.UtcNow.AddSeconds(seconds);
			while (DateTime.UtcNow < end)
			{
				if (Output.Contains(text)) return true;
				Run("sleep 0.2");
			}
			return Output.Contains(text);
		}

		public void Dispose()
		{
			try { Directory.Delete(DataDir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}

		private sealed class RunContext : AssemblyLoadContext
		{
			public RunContext() : base(isCollectible: false) { }

			protected override Assembly Load(AssemblyName name)
			{
				var path = Path.Combine(BinDir, name.Name + ".dll");
				return File.Exists(path) && name.Name != "xunit.core" && !name.Name.StartsWith("System.") ? LoadFromAssemblyPath(path) : null;
			}
		}
	}

	/// <summary>Two stand-in boxes on free loopback ports, with discovery pointed at them.</summary>
	public sealed class Boxes : IDisposable
	{
		public RokuDeviceHost Host { get; }
		public StringWriter Log { get; } = new StringWriter();

		public Boxes()
		{
			Host = RokuDeviceHost.Start(0, new[] { (0, "YN00AA000001", "Roku Ultra"), (0, "YN00AA000002", "Roku Express") }, TextWriter.Synchronized(Log));
			Environment.SetEnvironmentVariable("ROKU_DISCOVERY_ADDRESS", "127.0.0.1:" + Host.SsdpPort);
		}

		public string Endpoint(int i) => "http://127.0.0.1:" + Host.Devices[i].Port + "/";

		/// <summary>Waits until the boxes printed the line (requests arrive from other threads).</summary>
		public bool Saw(string line, double seconds = 5)
		{
			var end = DateTime.UtcNow.AddSeconds(seconds);
			while (!Log.ToString().Contains(line) && DateTime.UtcNow < end) Thread.Sleep(20);
			return Log.ToString().Contains(line);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("ROKU_DISCOVERY_ADDRESS", null);
			Host.Dispose();
		}
	}
}
