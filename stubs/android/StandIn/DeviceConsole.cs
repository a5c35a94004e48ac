// Stand-in device console: starts the app on the stand-in phone and reads commands, one a line,
// from standard input, printing what a person would see. Parts of the stand-in add their commands
// with [ConsoleCommand].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Views;

namespace StandIn
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ConsoleCommandAttribute : Attribute
	{
		public ConsoleCommandAttribute(string name, string usage) { Name = name; Usage = usage; }
		public string Name { get; }
		public string Usage { get; }
	}

	/// <summary>A window on the device screen: an activity, a popup, dialog, tap target or overlay.</summary>
	public sealed class Window
	{
		public string Kind;
		public string Title;
		public View Root;
		/// <summary>The object that opened the window (a PopupWindow, a dialog...), for closing it.</summary>
		public object Owner;
	}

	public static class DeviceConsole
	{
		private static Dictionary<string, (MethodInfo method, string usage)> _commands;

		/// <summary>Windows over the activity (popups, dialogs, tap targets), topmost last.</summary>
		public static readonly List<Window> Windows = new List<Window>();
		/// <summary>Overlay windows added through the WindowManager.</summary>
		public static readonly List<Window> Overlays = new List<Window>();

		/// <summary>The content view of each activity, set by SetContentView.</summary>
		public static Func<Android.App.Activity, View> ContentOf = a => null;

		/// <summary>Boots the device with the app, launches it, and runs commands from stdin.</summary>
		public static int Run(Assembly app, string[] args)
		{
			var data = "device-data";
			for (var i = 0; i < args.Length - 1; i++)
			{
				if (args[i] == "--data") data = args[i + 1];
			}
			Device.Boot(app, data);
			Device.Print("device", "data folder " + Device.DataDir + "; type 'help' for commands");
			Device.Launch();
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Device.Out.WriteLine("> " + line);
				if (line == "quit") break;
				Execute(line);
			}
			return 0;
		}

		/// <summary>Runs one console command, then lets the main looper run what is due.</summary>
		public static void Execute(string line)
		{
			_commands ??= typeof(DeviceConsole).Assembly.GetTypes()
				.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Select(m => (m, a: m.GetCustomAttribute<ConsoleCommandAttribute>()))
				.Where(x => x.a != null)
				.ToDictionary(x => x.a.Name, x => (x.m, x.a.Usage));
			var words = Split(line);
			var name = words[0];
			if (words.Count > 1 && name == "widget")
			{
				name = words[0] + " " + words[1];
				words.RemoveAt(0);
			}
			if (!_commands.TryGetValue(name, out var command))
			{
				name = words[0];
				if (!_commands.TryGetValue(name, out command))
				{
					Device.Out.WriteLine("unknown command; type 'help'");
					return;
				}
			}
			try
			{
				MainLoop.Pump();
				command.method.Invoke(null, new object[] { words.Skip(1).ToArray() });
				MainLoop.Pump();
			}
			catch (TargetInvocationException e)
			{
				Device.Print("error", e.InnerException?.GetType().Name + ": " + e.InnerException?.Message);
				Device.LastCrash = e.InnerException;
			}
			Device.Out.Flush();
		}

		/// <summary>Splits a command line into words; double quotes keep spaces in one word.</summary>
		private static List<string> Split(string line)
		{
			var words = new List<string>();
			var current = new System.Text.StringBuilder();
			var quoted = false;
			var any = false;
			foreach (var c in line)
			{
				if (c == '"') { quoted = !quoted; any = true; continue; }
				if (c == ' ' && !quoted)
				{
					if (any || current.Length > 0) words.Add(current.ToString());
					current.Clear();
					any = false;
					continue;
				}
				current.Append(c);
			}
			if (any || current.Length > 0) words.Add(current.ToString());
			return words;
		}

		[ConsoleCommand("help", "help")]
		private static void Help(string[] args)
		{
			foreach (var c in _commands.OrderBy(c => c.Key)) Device.Out.WriteLine("  " + c.Value.usage);
			Device.Out.WriteLine("  quit");
		}

		[ConsoleCommand("back", "back")]
		private static void Back(string[] args) => Device.Back();

		[ConsoleCommand("sleep", "sleep S  (S real seconds pass while the looper runs)")]
		private static void Sleep(string[] args) => MainLoop.RunReal(double.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture));

		[ConsoleCommand("wait", "wait S  (the looper's clock advances S seconds)")]
		private static void Wait(string[] args)
		{
			MainLoop.Advance(double.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture));
			Device.Print("clock", "+" + args[0] + " s");
		}
	}
}
