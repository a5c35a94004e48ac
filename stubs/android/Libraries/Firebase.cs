// Stand-in for Firebase.Analytics (Xamarin.Firebase.Analytics): an event is printed on the device
// console instead of being sent.
using Android.Content;
using Android.OS;
using StandIn;

namespace Firebase.Analytics
{
	public sealed class FirebaseAnalytics : Java.Lang.Object
	{
		private static readonly FirebaseAnalytics Instance = new FirebaseAnalytics();

		private FirebaseAnalytics() { }

		public static FirebaseAnalytics GetInstance(Context context) => Instance;

		public void LogEvent(string name, Bundle parameters) =>
			Device.Print("analytics", name + " " + (parameters?.ToString() ?? "{}"));
	}
}
