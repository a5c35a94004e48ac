// Stand-in for the phone's screen and touch input: the device console's screen, tap, longtap,
// text, touch and fling commands over the top window (an activity, or a popup, dialog or tap
// target over it) and the overlay windows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Support.V4.Widget;

namespace StandIn
{
	/// <summary>What a popup, dialog or tap target tells the screen about its window.</summary>
	public interface IScreenWindow
	{
		/// <summary>The activity the window sits over; null for one over everything.</summary>
		Activity Activity { get; }

		/// <summary>The back key while the window is on top; true when the window took it.</summary>
		bool OnBack();
	}

	public static class Screen
	{
		public const int DisplayWidth = 1080;
		public const int DisplayHeight = 1920;

		/// <summary>The activity a window belongs to: its owner's, else the context of its root view.</summary>
		public static Activity ActivityOf(Window window) =>
			window.Owner is IScreenWindow owner ? owner.Activity : window.Root?.Context as Activity;

		/// <summary>The windows over the top activity (those of activities below are hidden), topmost last.</summary>
		public static List<Window> WindowsOverTop()
		{
			var top = Device.TopActivity;
			return DeviceConsole.Windows.Where(w => { var a = ActivityOf(w); return a == null || a == top; }).ToList();
		}

		/// <summary>The topmost popup/dialog/target, or null when the top activity shows alone.</summary>
		public static Window TopWindow => WindowsOverTop().LastOrDefault();

		/// <summary>The root view of the top window: the topmost popup, else the top activity's content.</summary>
		public static View TopRoot
		{
			get
			{
				var window = TopWindow;
				if (window != null) return window.Root;
				var top = Device.TopActivity;
				return top == null ? null : DeviceConsole.ContentOf(top);
			}
		}

		/// <summary>True when root is shown in a window: an activity's content, a popup/dialog or an overlay.</summary>
		public static bool IsInWindow(View root)
		{
			if (root == null) return false;
			try
			{
				// May be asked from a worker thread (a view's WindowToken) while the lists change.
				if (DeviceConsole.Windows.ToArray().Any(w => w.Root == root) || DeviceConsole.Overlays.ToArray().Any(w => w.Root == root)) return true;
				return Device.Activities.ToArray().Any(a => DeviceConsole.ContentOf(a) == root);
			}
			catch (Exception)
			{
				return false;
			}
		}

		[DeviceBoot]
		private static void Boot()
		{
			var previous = Device.BackParts;
			Device.BackParts = () =>
				Android.Views.InputMethods.InputMethodManager.BackHides()
				|| (TopWindow?.Owner is IScreenWindow owner && owner.OnBack())
				|| (previous?.Invoke() ?? false);
			Device.ActivityStage += (activity, stage) =>
			{
				// A window left open by a destroyed activity is removed with it (Android's leaked window).
				if (stage == "destroy") DeviceConsole.Windows.RemoveAll(w => ActivityOf(w) == activity);
			};
		}

		// ---- printing ----

		/// <summary>Prints each shown view of the tree that has a console name, indented by depth, as
		/// `name: Description`; nameless views are skipped but their children listed; list items are
		/// numbered #1, #2...</summary>
		public static void Dump(View root, TextWriter writer, int depth = 1)
		{
			if (root == null || root.Visibility != ViewStates.Visible) return;
			var name = root.ConsoleName;
			var childDepth = depth;
			if (name != null)
			{
				var text = root.Describe();
				if (text != null)
				{
					writer.WriteLine(new string(' ', depth * 2) + name + ": " + text);
					childDepth = depth + 1;
				}
			}
			var number = 0;
			foreach (var child in root.ConsoleChildren.ToList())
			{
				number++;
				if (root.ConsoleItems)
				{
					if (child.Visibility != ViewStates.Visible) continue;
					writer.WriteLine(new string(' ', childDepth * 2) + "#" + number);
					Dump(child, writer, childDepth + 1);
				}
				else
				{
					Dump(child, writer, childDepth);
				}
			}
		}

		[ConsoleCommand("screen", "screen  (the top window and the overlays, each shown view with an id)")]
		private static void ScreenCommand(string[] args)
		{
			var w = Device.Out;
			var top = Device.TopActivity;
			var window = TopWindow;
			if (window != null)
			{
				w.WriteLine("== " + window.Kind + (window.Title != null ? " " + Android.Widget.TextView.Quote(window.Title) : "")
					+ (top != null ? " over " + top.GetType().Name : "") + " ==");
				Dump(window.Root, w);
			}
			else if (top != null)
			{
				w.WriteLine("== activity " + top.GetType().Name + (top.Title != null ? " " + Android.Widget.TextView.Quote(top.Title) : "") + " ==");
				var content = DeviceConsole.ContentOf(top);
				if (content == null) w.WriteLine("  (no content)");
				else Dump(content, w);
				foreach (var item in OptionsMenus.ItemsOf(top))
				{
					w.WriteLine("  menu " + item.ConsoleName + ": " + Android.Widget.TextView.Quote(item.Title) + (item.IsEnabled ? "" : " [disabled]"));
				}
			}
			else
			{
				w.WriteLine("== home screen ==");
			}
			foreach (var overlay in DeviceConsole.Overlays.ToList())
			{
				if (overlay.Root == null || overlay.Root.Visibility != ViewStates.Visible) continue;
				w.WriteLine("== " + overlay.Kind + (overlay.Title != null ? " " + overlay.Title : "")
					+ (overlay.Root.Alpha < 1f ? " alpha " + overlay.Root.Alpha.ToString("0.##", CultureInfo.InvariantCulture) : "") + " ==");
				Dump(overlay.Root, w);
			}
		}

		// ---- finding views ----

		/// <summary>The N-th (1-based) shown view named name under root, in screen order.</summary>
		private static View FindIn(View root, string name, ref int n)
		{
			if (root == null || root.Visibility != ViewStates.Visible) return null;
			if (root.ConsoleName == name && root.Describe() != null && --n == 0) return root;
			foreach (var child in root.ConsoleChildren.ToList())
			{
				var found = FindIn(child, name, ref n);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Finds "ID" or "ID#N" in the top window, then in the overlays (topmost first).</summary>
		public static View Find(string spec)
		{
			var name = spec;
			var n = 1;
			var hash = spec.LastIndexOf('#');
			if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out var index))
			{
				name = spec.Substring(0, hash);
				n = index;
			}
			var left = n;
			var found = FindIn(TopRoot, name, ref left);
			if (found != null) return found;
			foreach (var overlay in Enumerable.Reverse(DeviceConsole.Overlays.ToList()))
			{
				found = FindIn(overlay.Root, name, ref left);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>The view for a command, or null after printing why there is none (or it is disabled).</summary>
		private static View Target(string spec, bool mustBeEnabled = true)
		{
			var view = Find(spec);
			if (view == null)
			{
				Device.Out.WriteLine("no visible view " + spec);
				return null;
			}
			if (mustBeEnabled && !view.Enabled)
			{
				Device.Out.WriteLine(spec + " is disabled");
				return null;
			}
			return view;
		}

		// ---- commands ----

		[ConsoleCommand("tap", "tap ID[#N]  (clicks the N-th shown view with that id; also menu items, dialog:positive, target)")]
		private static void Tap(string[] args)
		{
			if (args.Length < 1)
			{
				Device.Out.WriteLine("usage: tap ID[#N]");
				return;
			}
			if (TopWindow == null && Find(args[0]) == null)
			{
				var item = OptionsMenus.ItemsOf(Device.TopActivity).FirstOrDefault(i => i.ConsoleName == args[0]);
				if (item != null)
				{
					if (!item.IsEnabled) Device.Out.WriteLine(args[0] + " is disabled");
					else Device.TopActivity.OnOptionsItemSelected(item);
					return;
				}
			}
			var view = Target(args[0]);
			if (view == null) return;
			if (view.HasTouchHandlers)
			{
				// A finger down and up at the view's centre: the touch listener sees both; when it
				// leaves the up unconsumed the view's own click follows, as on a phone.
				var x = view.Width / 2f;
				var y = view.Height / 2f;
				var down = Touch(view, MotionEventActions.Down, x, y, MainLoop.Now, MainLoop.Now);
				var up = Touch(view, MotionEventActions.Up, x, y, MainLoop.Now + 50, MainLoop.Now);
				if (!up) view.PerformClick();
				return;
			}
			view.PerformClick();
		}

		[ConsoleCommand("longtap", "longtap ID[#N]  (a long press on the view)")]
		private static void LongTap(string[] args)
		{
			if (args.Length < 1)
			{
				Device.Out.WriteLine("usage: longtap ID[#N]");
				return;
			}
			var view = Target(args[0]);
			if (view == null) return;
			if (view.PerformLongClick()) return;
			if (view.HasTouchHandlers)
			{
				// Held down while the looper's clock passes the long-press time, then lifted.
				var x = view.Width / 2f;
				var y = view.Height / 2f;
				var start = MainLoop.Now;
				Touch(view, MotionEventActions.Down, x, y, start, start);
				MainLoop.Advance(0.7);
				MainLoop.RunReal(0.7);
				Touch(view, MotionEventActions.Up, x, y, MainLoop.Now, start);
			}
		}

		[ConsoleCommand("text", "text ID[#N] VALUE  (types into a text field: VALUE replaces, +X types X, - deletes one)")]
		private static void Text(string[] args)
		{
			if (args.Length < 2)
			{
				Device.Out.WriteLine("usage: text ID[#N] VALUE");
				return;
			}
			var view = Target(args[0]);
			if (view == null) return;
			if (!(view is IConsoleText field))
			{
				Device.Out.WriteLine(args[0] + " is not a text field");
				return;
			}
			field.EnterText(string.Join(" ", args.Skip(1)));
		}

		[ConsoleCommand("touch", "touch ID[#N] down|move|up X Y  (a touch at screen position X Y)")]
		private static void TouchCommand(string[] args)
		{
			if (args.Length < 4 || !Enum.TryParse<MotionEventActions>(args[1], true, out var action))
			{
				Device.Out.WriteLine("usage: touch ID[#N] down|move|up X Y");
				return;
			}
			var view = Target(args[0], false);
			if (view == null) return;
			if (action == MotionEventActions.Down) _downTime = MainLoop.Now;
			Touch(view, action, float.Parse(args[2], CultureInfo.InvariantCulture), float.Parse(args[3], CultureInfo.InvariantCulture), MainLoop.Now, _downTime);
		}

		private static long _downTime;

		[ConsoleCommand("fling", "fling ID[#N] DX DY  (a quick swipe: down, move, up 20 ms apart)")]
		private static void Fling(string[] args)
		{
			if (args.Length < 3)
			{
				Device.Out.WriteLine("usage: fling ID[#N] DX DY");
				return;
			}
			var view = Target(args[0], false);
			if (view == null) return;
			var dx = float.Parse(args[1], CultureInfo.InvariantCulture);
			var dy = float.Parse(args[2], CultureInfo.InvariantCulture);
			if (view is SwipeRefreshLayout refresh)
			{
				if (dy > 0) refresh.PullDown();
				return;
			}
			const float x = 500, y = 500;
			var t = MainLoop.Now;
			Touch(view, MotionEventActions.Down, x, y, t, t);
			Touch(view, MotionEventActions.Move, x + dx / 2, y + dy / 2, t + 20, t);
			Touch(view, MotionEventActions.Up, x + dx, y + dy, t + 40, t);
		}

		/// <summary>Sends one MotionEvent to the view; true when it was consumed.</summary>
		private static bool Touch(View view, MotionEventActions action, float x, float y, long time, long downTime) =>
			view.DispatchTouchEvent(new MotionEvent { Action = action, RawX = x, RawY = y, EventTime = time, DownTime = downTime });
	}
}
