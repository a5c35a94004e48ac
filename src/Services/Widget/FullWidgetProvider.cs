using Android.App;
using Android.Content;
using RokuRemote.Utilities;

namespace RokuRemote.Services.Widget
{
    /// <summary>
    /// The full home-screen remote, with the TV controls always beside the panel changer.
    /// </summary>
    [BroadcastReceiver(Label = "Full Remote", Exported = true)]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
    [MetaData("android.appwidget.provider", Resource = "@xml/widget_full_info")]
    public class FullWidgetProvider : WidgetProvider
    {
        protected override WidgetType Type => WidgetType.Full;

        /// <summary>
        /// Settings are loaded first, since a widget may update before the app ever ran.
        /// </summary>
        protected override int GetLayout(Context context)
        {
            Settings.LoadAllSettings(context);
            return Settings.LargeHsWidget ? Resource.Layout.widget_full_large : Resource.Layout.widget_full;
        }

        protected override Intent GetParentIntent(Context context)
        {
            return new Intent(context, typeof(FullWidgetProvider));
        }
    }
}
