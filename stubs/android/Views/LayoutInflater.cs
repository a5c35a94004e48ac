// Stand-in for Android.Views.LayoutInflater of Mono.Android: inflates the app's layout XML through
// the stand-in's inflater, constructing each view with the inflating context.
using System;
using Android.Content;
using StandIn;

namespace Android.Views
{
	public class InflateException : Exception
	{
		public InflateException(string message) : base(message) { }
		public InflateException(string message, Exception inner) : base(message, inner) { }
	}

	public class LayoutInflater : Java.Lang.Object
	{
		public LayoutInflater(Context context) { Context = context; }

		public Context Context { get; }

		public static LayoutInflater From(Context context) =>
			context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater ?? new LayoutInflater(context);

		/// <summary>Inflates a layout; with a root it is added to that root, which is returned.</summary>
		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Inflater.Inflate(Context, resource, root, attachToRoot);

		[DeviceBoot]
		private static void Boot()
		{
			Context.SystemServices[Context.LayoutInflaterService] = c => new LayoutInflater(c);
		}
	}
}
