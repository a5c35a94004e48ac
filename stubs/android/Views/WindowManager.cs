// Stand-in for Android.Views' window manager of Mono.Android (IWindowManager, WindowManagerLayoutParams,
// Display, GravityFlags) and Android.Graphics.Format: overlay windows go onto the device console's
// overlay list; the display is 1080x1920.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using StandIn;

namespace Android.Graphics
{
	/// <summary>
	/// Views added through the window manager become overlay windows in the device console's list.
	/// The window's parameters replace the view's layout parameters, and the view's own layout size
	/// is kept in OwnLayout.
	/// </summary>
	public enum Format { Translucent = -3 }
}

namespace Android.Views
{
	[Flags]
	public enum GravityFlags
	{
		Left = 3,
		Top = 48,
		Center = 17
	}

	public enum WindowManagerTypes
	{
		Phone = 2002,
		ApplicationOverlay = 2038
	}

	[Flags]
	public enum WindowManagerFlags
	{
		NotFocusable = 8,
		LayoutNoLimits = 512,
		WatchOutsideTouch = 262144
	}

	public interface IViewManager
	{
		void AddView(View view, ViewGroup.LayoutParams @params);
		void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
		void RemoveView(View view);
	}

	public interface IWindowManager : IViewManager
	{
		Display DefaultDisplay { get; }
	}

	public class Display : Java.Lang.Object
	{
		public void GetSize(Point outSize)
		{
			outSize.X = Screen.DisplayWidth;
			outSize.Y = Screen.DisplayHeight;
		}
	}

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams(int w, int h, WindowManagerTypes type, WindowManagerFlags flags, Format format) : base(w, h)
		{
			Type = type;
			Flags = flags;
			Format = format;
		}

		public WindowManagerTypes Type { get; set; }
		public WindowManagerFlags Flags { get; set; }
		public Format Format { get; set; }
		public GravityFlags Gravity { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
	}

	/// <summary>The "window" service: each added view becomes an overlay window on the device.</summary>
	internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
	{
		private readonly Context _context;

		public WindowManagerImpl(Context context) { _context = context; }

		public Display DefaultDisplay { get; } = new Display();

		/// <summary>
		/// Any layout parameters and window type are accepted here, unlike Android, which throws
		/// IllegalArgumentException for parameters that are not WindowManagerLayoutParams and
		/// refuses overlay types the app lacks permission for.
		/// </summary>
		public void AddView(View view, ViewGroup.LayoutParams @params)
		{
			if (DeviceConsole.Overlays.Any(w => w.Root == view))
			{
				throw new InvalidOperationException("View " + view + " has already been added to the window manager.");
			}
			if (view.OwnLayout == null && !(view.LayoutParameters is WindowManagerLayoutParams))
			{
				view.OwnLayout = view.LayoutParameters;
			}
			view.LayoutParameters = @params;
			DeviceConsole.Overlays.Add(new Window { Kind = "overlay", Title = _context?.GetType().Name, Root = view, Owner = this });
		}

		public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params)
		{
			if (!DeviceConsole.Overlays.Any(w => w.Root == view))
			{
				throw new ArgumentException("View=" + view + " not attached to window manager");
			}
			view.LayoutParameters = @params;
		}

		public void RemoveView(View view)
		{
			if (DeviceConsole.Overlays.RemoveAll(w => w.Root == view) == 0)
			{
				throw new ArgumentException("View=" + view + " not attached to window manager");
			}
		}

		[DeviceBoot]
		private static void Boot()
		{
			Context.SystemServices[Context.WindowService] = c => new WindowManagerImpl(c);
		}
	}
}
