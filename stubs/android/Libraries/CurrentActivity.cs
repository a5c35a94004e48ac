// Stand-in for Plugin.CurrentActivity: holds the activity the app gives it.
using Android.App;
using StandIn;

namespace Plugin.CurrentActivity
{
	public interface ICurrentActivity
	{
		Activity Activity { get; set; }
	}

	public static class CrossCurrentActivity
	{
		private static CurrentActivityImplementation _current = new CurrentActivityImplementation();

		public static ICurrentActivity Current => _current;

		/// <summary>
		/// Each device boot starts a new holder with no activity, while the plugin keeps one holder
		/// for the app's lifetime.
		/// </summary>
		[DeviceBoot]
		private static void Boot() => _current = new CurrentActivityImplementation();
	}

	internal sealed class CurrentActivityImplementation : ICurrentActivity
	{
		public Activity Activity { get; set; }
	}
}
