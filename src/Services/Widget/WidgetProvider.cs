/*
 * Base class for home-screen remote widgets, where subclasses supply the layout, the intent that
 * clicks are broadcast with, and whether the widget is Collapsed or Full. OnUpdate first drops
 * stored widget-device links whose widget no longer exists. It then gives each widget a
 * RemoteViews with a click PendingIntent on every button, a shared click template for the device
 * and favorites lists, and a title. OnReceive reads the widget id and the action, which holds the
 * clicked view's resource id, and links the widget to a saved device if needed. It then either
 * sends a remote command or switches panels with partial updates. The WidgetDeviceObject table,
 * reached through SqlManager, is the state both paths share.
 */
using System;
using System.Linq;
using Android.Appwidget;
using Android.Widget;
using Android.Content;
using Android.OS;
using Android.Views;
using RokuRemote.Roku;
using RokuRemote.Roku.Client;
using RokuRemote.Sql;
using RokuRemote.Utilities;
using RokuRemote.Activities;
using Android.App;
using Android.Net;
using Android.Runtime;
using Android.Support.V4.Media.Session;
using RokuRemote.Services.Widget;

namespace RokuRemote.Services.Widget
{
    public abstract class WidgetProvider : AppWidgetProvider
    {
        protected int LayoutId = -1;

        /// <summary>
        /// Extra key for the widget id on every click intent; OnReceive ignores any broadcast where
        /// it reads 0.
        /// </summary>
        private const String WIDGET_ID = "WidgetId";

        /// <summary>
        /// Static, so request codes keep growing across calls and widgets. Each button's
        /// PendingIntent gets its own code and is therefore never merged with another one under
        /// UpdateCurrent.
        /// </summary>
        private static int _nextRequestCode = 0;

        /// <summary>
        /// Collapsed layouts reach the TV and additional controls through their own buttons, while
        /// Full shows tv_controls_layout together with the changer panel.
        /// </summary>
        protected enum WidgetType
        {
            Collapsed,
            Full
        }

        protected abstract WidgetType Type { get; }

        protected abstract int GetLayout(Context context);
        /// <summary>
        /// Called once per button and once per widget template. OnReceive expects to find the
        /// action, extras and data that are set on what it returns.
        /// </summary>
        protected abstract Intent GetParentIntent(Context context);

        public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            // Init must run before Connection is used.
            SqlManager.Instance.Init();

            var table = SqlManager.Instance.Connection().Table<WidgetDeviceObject>();

            //delete any widgetIds that don't map to an actual widget
            foreach (var o in table)
            {
                // GetAppWidgetInfo returns null for ids no longer bound to a widget, so the link
                // row of a removed widget is deleted.
                if (appWidgetManager.GetAppWidgetInfo(o.WidgetId) == null)
                {
                    //delete since it doesn't match a known id
                    SqlManager.Instance.Connection().Delete(o);
                }
            }

            for (var i = 0; i < appWidgetIds.Length; i++)
            {
                var widgetView = BuildRemoteViews(context, appWidgetIds, appWidgetIds[i]);

                var intent = GetParentIntent(context);
                intent.PutExtra("appWidgetIds", appWidgetIds);
                intent.PutExtra(WIDGET_ID, appWidgetIds[i]);
                // OnReceive's list-click case matches the action "-1". Both lists share this
                // template, and the DeviceName or Channel extra tells their clicks apart.
                intent.SetAction("-1");
                // Data and type take part in Intent.filterEquals, so this intent's scheme URI and
                // the current UTC time string make the template differ from one set before. The
                // request code is the widget id.
                intent.SetData(Android.Net.Uri.Parse(intent.ToUri(IntentUriType.Scheme)));
                intent.SetType(DateTime.Now.ToUniversalTime().ToString());

                var pending = PendingIntent.GetBroadcast(context, appWidgetIds[i], intent, PendingIntentFlags.UpdateCurrent);
                widgetView.SetPendingIntentTemplate(Resource.Id.device_list, pending);
                widgetView.SetPendingIntentTemplate(Resource.Id.favorites_list, pending);

                // The title comes from this widget's linked device, or else the first row of the
                // device table. With no devices, the layout's own text stays.
                var widgetDevice = table.ToList().FirstOrDefault(f => f.WidgetId == appWidgetIds[i]);
                if (widgetDevice != null)
                {
                    SetTitleText(widgetView, widgetDevice.NickName);
                }
                else
                {
                    var devices = SqlManager.Instance.Connection().Table<RokuDevice>();
                    var device = devices.FirstOrDefault();
                    if (device != null)
                    {
                        SetTitleText(widgetView, device.NickName);
                    }
                }

                appWidgetManager.UpdateAppWidget(appWidgetIds[i], widgetView);
            }
        }

        private RemoteViews BuildRemoteViews(Context context, int[] appWidgetIds, int widgetId)
        {
            //init remote widgetViews
            var remoteViews = new RemoteViews(context.PackageName, GetLayout(context));

            //then create button intents
            RegisterClicks(context, appWidgetIds, widgetId, remoteViews);

            return remoteViews;
        }

        private void RegisterClicks(Context context, int[] appWidgetIds, int widgetId, RemoteViews widgetView)
        {
            //return to remote
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.returnButton);
            //list
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.listButton);
            //open app
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.openAppButton);
            // Only the Collapsed layout has these two panel buttons; Full shows the TV controls
            // without them.
            if (Type == WidgetType.Collapsed)
            {
                //tv controls
                SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.tv_control);
                //additional
                SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.additional_controls);
            }
            //favorites
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.favorites);
            //back
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.backBTN);
            //up
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.upBTN);
            //home
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.homeBTN);
            //left
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.leftBTN);
            //select
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.selectBTN);
            //right
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.rightBTN);
            //replay
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.settingsBTN);
            //down
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.downBTN);
            //info
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.optionsBTN);
            //search
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.searchBTN);
            //reverse
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.reverseBTN);
            //play
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.playBTN);
            //fast forward
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.fastforwardBTN);
            //power
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.powerBTN);
            //chanup
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.channelUp);
            //chandown
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.channelDown);
            //volmute
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.volumeMute);
            //volup
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.volumeUp);
            //voldown
            SetButtonIntent(context, appWidgetIds, widgetId, widgetView, Resource.Id.volumeDown);
        }

        /// <summary>
        /// The action is the view's resource id as a decimal string, which OnReceive parses back
        /// into its switch value. The data URI ends in the widget id, so widget 42 gives a path
        /// ending in /id/42, and the same button in two widgets yields distinct intents.
        /// </summary>
        private void SetButtonIntent(Context context, int[] appWidgetIds, int widgetId, RemoteViews widgetView, int res)
        {
            var intent = GetParentIntent(context);
            intent.SetAction(res + "");
            intent.PutExtra("appWidgetIds", appWidgetIds);
            intent.PutExtra(WIDGET_ID, widgetId);
            var data = Android.Net.Uri.WithAppendedPath(Android.Net.Uri.Parse("numote://widget/id/"), widgetId + "");
            intent.SetData(data);
            var pending = PendingIntent.GetBroadcast(context, _nextRequestCode++, intent, PendingIntentFlags.UpdateCurrent);
            widgetView.SetOnClickPendingIntent(res, pending);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // The base class dispatches the standard widget broadcasts, such as updates, to
            // OnUpdate. Those carry no widget id extra and stop at the check below.
            base.OnReceive(context, intent);

            // 0 is the default for a missing extra, so only this provider's own click intents go
            // on.
            var widgetId = intent.GetIntExtra(WIDGET_ID, 0);

            if (widgetId == 0)
            {
                return;
            }

            // A blank RemoteViews built from the layout. PartiallyUpdateAppWidget merges only the
            // visibility and text changes set on it below into the widget, so its buttons and
            // lists keep their intents.
            var updateView = new RemoteViews(context.PackageName, GetLayout(context));

            // updateView is posted only by the panel cases and by a device choice; command cases
            // leave the widget's views unchanged.
            var widgetManager = AppWidgetManager.GetInstance(context);

            SqlManager.Instance.Init();

            var table = SqlManager.Instance.Connection().Table<WidgetDeviceObject>();

            var widgetDevice = table.FirstOrDefault(f => f.WidgetId == widgetId);

            // The first time a widget is used without a stored link, it is bound to the first
            // saved device and the link is stored. With no devices, widgetDevice stays null and remote
            // commands do nothing.
            if (widgetDevice == null)
            {
                var devices = SqlManager.Instance.Connection().Table<RokuDevice>();
                if (devices.Count() > 0)
                {
                    widgetDevice = new WidgetDeviceObject { WidgetId = widgetId, Endpoint = devices.First().Endpoint, NickName = devices.First().NickName };
                    SqlManager.Instance.Connection().Insert(widgetDevice);
                }
            }

            // Null when no device could be linked, in which case each command case below does
            // nothing.
            var remote = widgetDevice?.GetRemote();

            var action = -1;
            // TryParse writes 0 when it fails, so the -1 start value does not survive. A missing
            // or non-numeric action ends as 0 and matches no case, while the list template's "-1"
            // parses to -1.
            int.TryParse(intent.Action, out action);

            switch (action)
            {
                case Resource.Id.selectBTN:
                    if (remote != null)
                    {
                        remote.Select();
                    }
                    break;
                case Resource.Id.leftBTN:
                    if (remote != null)
                    {
                        remote.Left();
                    }
                    break;
                case Resource.Id.rightBTN:
                    if (remote != null)
                    {
                        remote.Right();
                    }
                    break;
                case Resource.Id.downBTN:
                    if (remote != null)
                    {
                        remote.Down();
                    }
                    break;
                case Resource.Id.upBTN:
                    if (remote != null)
                    {
                        remote.Up();
                    }
                    break;
                case Resource.Id.backBTN:
                    if (remote != null)
                    {
                        remote.Back();
                    }
                    break;
                case Resource.Id.homeBTN:
                    if (remote != null)
                    {
                        remote.Home();
                    }
                    break;
                case Resource.Id.settingsBTN:
                    if (remote != null)
                    {
                        remote.InstantReplay();
                    }
                    break;
                case Resource.Id.optionsBTN:
                    if (remote != null)
                    {
                        remote.Info();
                    }
                    break;
                case Resource.Id.powerBTN:
                    if (remote != null)
                    {
                        remote.TvPower();
                    }
                    break;
                case Resource.Id.channelUp:
                    if (remote != null)
                    {
                        remote.TvChanUp();
                    }
                    break;
                case Resource.Id.channelDown:
                    if (remote != null)
                    {
                        remote.TvChanDown();
                    }
                    break;
                case Resource.Id.volumeMute:
                    if (remote != null)
                    {
                        remote.TvVolMute();
                    }
                    break;
                case Resource.Id.volumeUp:
                    if (remote != null)
                    {
                        remote.TvVolUp();
                    }
                    break;
                case Resource.Id.volumeDown:
                    if (remote != null)
                    {
                        remote.TvVolDown();
                    }
                    break;
                case Resource.Id.searchBTN:
                    if (remote != null)
                    {
                        remote.Search();
                    }
                    break;
                case Resource.Id.fastforwardBTN:
                    if (remote != null)
                    {
                        remote.Forward();
                    }
                    break;
                case Resource.Id.playBTN:
                    if (remote != null)
                    {
                        remote.Play();
                    }
                    break;
                case Resource.Id.reverseBTN:
                    if (remote != null)
                    {
                        remote.Reverse();
                    }
                    break;
                case Resource.Id.openAppButton:
                    MainActivity.StartActivity(context, true);
                    break;
                // Returns to the main panel: Collapsed shows only the changer, and Full also shows
                // the TV controls. The title goes back to the linked device's name, or is empty
                // when there is none.
                case Resource.Id.returnButton:
                    if (Type == WidgetType.Collapsed)
                    {
                        Hide(updateView, Resource.Id.tv_controls_layout, Resource.Id.list, Resource.Id.controls, Resource.Id.favorites_layout, Resource.Id.returnButton);
                        Show(updateView, Resource.Id.changer);
                    }
                    else
                    {
                        Hide(updateView, Resource.Id.list, Resource.Id.favorites_layout, Resource.Id.returnButton);
                        Show(updateView, Resource.Id.changer, Resource.Id.tv_controls_layout);
                    }

                    SetTitleText(updateView, widgetDevice?.NickName ?? "");
                    widgetManager.PartiallyUpdateAppWidget(widgetId, updateView);
                    break;
                // Swaps the changer for the additional controls panel and shows the return button.
                case Resource.Id.additional_controls:
                    Hide(updateView, Resource.Id.changer);
                    Show(updateView, Resource.Id.controls, Resource.Id.returnButton);

                    SetTitleText(updateView, "Additional Controls");

                    widgetManager.PartiallyUpdateAppWidget(widgetId, updateView);
                    break;
                // Swaps the changer for the TV controls panel and shows the return button.
                case Resource.Id.tv_control:
                    Hide(updateView, Resource.Id.changer);
                    Show(updateView, Resource.Id.tv_controls_layout, Resource.Id.returnButton);

                    SetTitleText(updateView, "TV Controls");

                    widgetManager.PartiallyUpdateAppWidget(widgetId, updateView);
                    break;
                // Hides the main panel, plus the TV controls in Full, and opens the device list,
                // which WidgetDeviceService fills through a remote adapter.
                case Resource.Id.listButton:
                    if (Type == WidgetType.Collapsed)
                    {
                        Hide(updateView, Resource.Id.changer);
                    }
                    else
                    {
                        Hide(updateView, Resource.Id.changer, Resource.Id.tv_controls_layout);
                    }

                    Show(updateView, Resource.Id.list, Resource.Id.returnButton);

                    SetTitleText(updateView, "Select Device");

                    PopulateDeviceList(context, updateView, intent.GetIntArrayExtra("appWidgetIds"));
                    widgetManager.PartiallyUpdateAppWidget(widgetId, updateView);
                    break;
                // Same flow for favorite channels, with the list filled by WidgetChannelService.
                case Resource.Id.favorites:
                    if (Type == WidgetType.Collapsed)
                    {
                        Hide(updateView, Resource.Id.changer);
                    }
                    else
                    {
                        Hide(updateView, Resource.Id.changer, Resource.Id.tv_controls_layout);
                    }

                    Show(updateView, Resource.Id.favorites_layout, Resource.Id.returnButton);

                    SetTitleText(updateView, "Favorite Channels");

                    PopulateChannelList(context, updateView, intent.GetIntArrayExtra("appWidgetIds"));
                    widgetManager.PartiallyUpdateAppWidget(widgetId, updateView);
                    break;
                // A click on a list row, sent through the template set in OnUpdate. A device row
                // carries DeviceName, and a favorites row carries Channel.
                case -1:
                    var devicename = intent.GetStringExtra("DeviceName");
                    var chan = intent.GetStringExtra("Channel");
                    if (devicename != null)
                    {
                        // A row with this text leaves both the link and the view unchanged.
                        if (devicename == "No Devices Found.")
                        {
                            return;
                        }

                        var devices = SqlManager.Instance.Connection().Table<RokuDevice>();
                        // A device deleted or renamed after the list was drawn is not found, and
                        // its row is ignored like the placeholder.
                        var device = devices.FirstOrDefault(f => f.NickName == devicename);
                        if (device == null)
                        {
                            return;
                        }

                        // The chosen device becomes the widget's link, inserted when none exists
                        // and updated otherwise, so later commands go to it.
                        if (widgetDevice == null)
                        {
                            widgetDevice = new WidgetDeviceObject { WidgetId = widgetId, Endpoint = device.Endpoint, NickName = device.NickName };
                            SqlManager.Instance.Connection().Insert(widgetDevice);
                        }
                        else
                        {
                            widgetDevice.Endpoint = device.Endpoint;
                            widgetDevice.NickName = device.NickName;
                            SqlManager.Instance.Connection().Update(widgetDevice);
                        }

                        // Closes the list and returns to the main panel, with the chosen device's
                        // name as the title.
                        Hide(updateView, Resource.Id.list, Resource.Id.returnButton);

                        if (Type == WidgetType.Collapsed)
                        {
                            Show(updateView, Resource.Id.changer);
                        }
                        else
                        {
                            Show(updateView, Resource.Id.changer, Resource.Id.tv_controls_layout);
                        }

                        SetTitleText(updateView, devicename);

                        widgetManager.PartiallyUpdateAppWidget(widgetId, updateView);
                    }
                    else if (chan != null)
                    {
                        // Asks the linked device to launch the channel's app; with no link,
                        // nothing happens.
                        remote?.LaunchApp(chan);
                    }
                    break;
            }
        }

        /// <summary>
        /// deviceName serves as the title view in every panel state.
        /// </summary>
        private void SetTitleText(RemoteViews view, string text)
        {
            view.SetTextViewText(Resource.Id.deviceName, text);
        }

        /// <summary>
        /// Points device_list at WidgetDeviceService, with the array of widget ids passed under the
        /// extra "appWidgetId".
        /// </summary>
        private void PopulateDeviceList(Context context, RemoteViews remoteView, int[] appWidgetIds)
        {
            var intent = new Intent(context, typeof(WidgetDeviceService));
            intent.SetPackage(context.PackageName);
            intent.PutExtra("appWidgetId", appWidgetIds);
            // The data and the time-based type make this intent differ, under filterEquals, from
            // the one set on an earlier opening.
            var data = Android.Net.Uri.Parse(intent.ToUri(IntentUriType.AndroidAppScheme));
            intent.SetData(data);
            intent.SetType(DateTime.Now.ToUniversalTime().ToString());

            remoteView.SetEmptyView(Resource.Id.device_list, Resource.Layout.list_empty_widget);

            remoteView.SetRemoteAdapter(Resource.Id.device_list, intent);
        }

        /// <summary>
        /// Same as PopulateDeviceList, but for favorites_list and WidgetChannelService.
        /// </summary>
        private void PopulateChannelList(Context context, RemoteViews remoteView, int[] appWidgetIds)
        {
            var intent = new Intent(context, typeof(WidgetChannelService));
            intent.SetPackage(context.PackageName);
            intent.PutExtra("appWidgetId", appWidgetIds);
            var data = Android.Net.Uri.Parse(intent.ToUri(IntentUriType.AndroidAppScheme));
            intent.SetData(data);
            intent.SetType(DateTime.Now.ToUniversalTime().ToString());

            remoteView.SetEmptyView(Resource.Id.favorites_list, Resource.Layout.list_empty_widget_favorites);

            remoteView.SetRemoteAdapter(Resource.Id.favorites_list, intent);
        }

        private void Show(RemoteViews r, params int[] res)
        {
            for (var i = 0; i < res.Length; ++i)
            {
                r.SetViewVisibility(res[i], ViewStates.Visible);
            }
        }

        /// <summary>
        /// Uses Gone rather than Invisible, so hidden panels take no space in the layout.
        /// </summary>
        private void Hide(RemoteViews r, params int[] res)
        {
            for (var i = 0; i < res.Length; ++i)
            {
                r.SetViewVisibility(res[i], ViewStates.Gone);
            }
        }
    }
}
