// Stand-in for Android.Appwidget of Mono.Android: a provider is a broadcast receiver whose base
// OnReceive turns APPWIDGET_UPDATE into OnUpdate; the manager hands RemoteViews to the stand-in
// device's home screen (StandIn.Launcher), which applies them onto the widget shown.
using System.Linq;
using Android.Content;
using Android.Widget;
using StandIn;

namespace Android.Appwidget
{
	public class AppWidgetProvider : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			if (intent.Action != AppWidgetManager.ActionAppwidgetUpdate) return;
			var ids = intent.GetIntArrayExtra(AppWidgetManager.ExtraAppwidgetIds);
			if (ids != null && ids.Length > 0) OnUpdate(context, AppWidgetManager.GetInstance(context), ids);
		}

		public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds) { }
	}

	public sealed class AppWidgetManager : Java.Lang.Object
	{
		public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
		public const string ExtraAppwidgetIds = "appWidgetIds";

		private static readonly AppWidgetManager Instance = new AppWidgetManager();

		private AppWidgetManager() { }

		public static AppWidgetManager GetInstance(Context context) => Instance;

		/// <summary>The first update of a widget inflates the views' layout; later ones apply onto
		/// the widget already shown (a different layout is inflated afresh).</summary>
		public void UpdateAppWidget(int appWidgetId, RemoteViews views) => MainLoop.Post(() => Launcher.Update(appWidgetId, views, false));

		/// <summary>Applies the views' operations onto the widget already shown, whatever layout
		/// they name, as Android merges them into the widget's views; nothing before a first update.</summary>
		public void PartiallyUpdateAppWidget(int appWidgetId, RemoteViews views) => MainLoop.Post(() => Launcher.Update(appWidgetId, views, true));

		/// <summary>Null for an id that no placed widget has.</summary>
		public AppWidgetProviderInfo GetAppWidgetInfo(int appWidgetId) =>
			Launcher.Widgets.Any(w => w.Id == appWidgetId) ? new AppWidgetProviderInfo() : null;
	}

	public class AppWidgetProviderInfo : Java.Lang.Object { }
}
