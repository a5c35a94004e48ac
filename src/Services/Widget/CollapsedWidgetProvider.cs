using Android.App;
using Android.Content;
using RokuRemote.Utilities;

namespace RokuRemote.Services.Widget
{
    /// <summary>
    /// The compact home-screen remote: a panel changer that opens TV controls, additional
    /// controls, the device list or the favourites.
    /// </summary>
    [BroadcastReceiver(Label = "Compact Remote", Exported = true)]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
    [MetaData("android.appwidget.provider", Resource = "@xml/widget_collapsed_info")]
    public class CollapsedWidgetProvider : WidgetProvider
    {
        protected override WidgetType Type => WidgetType.Collapsed;

        /// <summary>
        /// Settings are loaded first, since a widget may update before the app ever ran.
        /// </summary>
        protected override int GetLayout(Context context)
        {
            Settings.LoadAllSettings(context);
            return Settings.LargeHsWidget ? Resource.Layout.widget_collapsed_large : Resource.Layout.widget_collapsed;
        }

        protected override Intent GetParentIntent(Context context)
        {
            return new Intent(context, typeof(CollapsedWidgetProvider));
        }
    }
}
