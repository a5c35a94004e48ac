// Stand-in for an Android phone: one process holding the app's activities, services,
// notifications and windows, with a data folder for its files, printing what a person would see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace StandIn
{
	/// <summary>Marks a static method of a stand-in part that Device.Boot calls to reset the part's
	/// state and hook its events (ActivityStage, BackParts, OtherAppHandlers, Context.SystemServices).</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class DeviceBootAttribute : Attribute { }

	public static partial class Device
	{
		public static Assembly App { get; private set; }
		public static string DataDir { get; private set; }
		public static string PackageName { get; private set; } = "app";
		public static TextWriter Out { get; set; } = Console.Out;
		public static Exception LastCrash { get; set; }

		/// <summary>The activity back stack, top last.</summary>
		public static readonly List<Activity> Activities = new List<Activity>();
		public static readonly Dictionary<Type, Service> Services = new Dictionary<Type, Service>();

		/// <summary>Everything printed, for tests to read.</summary>
		public static readonly List<string> Printed = new List<string>();

		public static void Print(string kind, string text)
		{
			var line = "[" + kind + "] " + text;
			lock (Printed)
			{
				Printed.Add(line);
			}
			Out.WriteLine(line);
			Out.Flush();
		}

		/// <summary>Boots the device for an app: its resources, data folder and Application.</summary>
		public static void Boot(Assembly app, string dataDir)
		{
			App = app;
			DataDir = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(DataDir);
			var baseDir = Path.GetDirectoryName(app.Location);
			AppRes.Load(app, Path.Combine(baseDir, "Resources"));
			var manifest = Path.Combine(baseDir, "Properties", "AndroidManifest.xml");
			if (File.Exists(manifest))
			{
				PackageName = (string)XDocument.Load(manifest).Root.Attribute("package") ?? PackageName;
			}
			Activities.Clear();
			Services.Clear();
			lock (Printed)
			{
				Printed.Clear();
			}
			MainLoop.Clear();
			ActivityStage = null;
			BackParts = null;
			OtherAppHandlers = null;
			ResetParts?.Invoke();
			DeviceConsole.Windows.Clear();
			DeviceConsole.Overlays.Clear();
			foreach (var boot in typeof(Device).Assembly.GetTypes()
				.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(m => m.GetCustomAttribute<DeviceBootAttribute>() != null))
			{
				boot.Invoke(null, null);
			}
			Application.Context = new Application();
		}

		/// <summary>Other parts of the stand-in clear their state here on each boot.</summary>
		public static event Action ResetParts;

		/// <summary>Starts the activity marked MainLauncher, as the launcher icon does.</summary>
		public static void Launch()
		{
			var main = App.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			if (main == null)
			{
				throw new InvalidOperationException("No activity has MainLauncher = true");
			}
			Application.Context.StartActivity(new Intent(Application.Context, main));
			MainLoop.Pump();
		}

		public static Activity TopActivity => Activities.LastOrDefault(a => !a.IsFinishing);

		/// <summary>Finds a type of the app or of this stand-in by its name or full name.</summary>
		public static Type FindType(string name)
		{
			foreach (var assembly in new[] { App, typeof(Device).Assembly })
			{
				if (assembly == null) continue;
				var t = assembly.GetTypes().FirstOrDefault(x => string.Equals(x.FullName, name, StringComparison.OrdinalIgnoreCase))
					?? assembly.GetTypes().FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
				if (t != null) return t;
			}
			return null;
		}
	}
}
