// Stand-in for the phone's home screen (the launcher) hosting app widgets: `widget add CLASS`
// places a provider's widget, `widgets` shows them, `widget tap W ID` and `widget item W LISTID N`
// tap a widget's button or list item. RemoteViews are applied as Android's host applies them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace StandIn
{
	public static class Launcher
	{
		public sealed class Widget
		{
			public int Id;
			public Type Provider;
			/// <summary>The layout shown, 0 before the first update.</summary>
			public int LayoutId;
			public View Root;
			/// <summary>Each list's click template (SetPendingIntentTemplate), by list view id.</summary>
			internal readonly Dictionary<int, PendingIntent> Templates = new Dictionary<int, PendingIntent>();
			/// <summary>Each list's adapter, by list view id.</summary>
			internal readonly Dictionary<int, ListAdapter> Lists = new Dictionary<int, ListAdapter>();
			internal readonly Dictionary<int, int> EmptyViews = new Dictionary<int, int>();
		}

		internal sealed class ListAdapter
		{
			public string Key;
			public RemoteViewsService.IRemoteViewsFactory Factory;
			/// <summary>Each item's root view and the views in it that carry a fill-in intent.</summary>
			public readonly List<(View root, List<View> fillIns)> Items = new List<(View, List<View>)>();
		}

		private static readonly List<Widget> Placed = new List<Widget>();
		private static readonly Dictionary<Type, RemoteViewsService> Services = new Dictionary<Type, RemoteViewsService>();
		private static int _nextId;

		public static IReadOnlyList<Widget> Widgets => Placed;

		[DeviceBoot]
		private static void Boot()
		{
			Placed.Clear();
			Services.Clear();
			_nextId = 1;
		}

		/// <summary>Places a widget of the provider and sends the provider APPWIDGET_UPDATE for all its widgets.</summary>
		public static Widget Add(Type provider)
		{
			// Only APPWIDGET_UPDATE is broadcast here. Android also sends APPWIDGET_ENABLED when a
			// provider gets its first widget, so placing a widget through Add does not run the
			// provider's OnEnabled.
			var widget = new Widget { Id = _nextId++, Provider = provider };
			Placed.Add(widget);
			Device.Print("widget", "added " + widget.Id + " " + provider.Name);
			var intent = new Intent(Application.Context, provider);
			intent.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
			intent.PutExtra(AppWidgetManager.ExtraAppwidgetIds, Placed.Where(w => w.Provider == provider).Select(w => w.Id).ToArray());
			MainLoop.Post(() => Device.SendBroadcast(Application.Context, intent));
			return widget;
		}

		internal static void Update(int id, RemoteViews views, bool partial)
		{
			var widget = Placed.FirstOrDefault(w => w.Id == id);
			if (widget == null || (partial && widget.Root == null)) return;
			if (!partial && (widget.Root == null || widget.LayoutId != views.LayoutId))
			{
				widget.Root = Inflate(views.LayoutId);
				widget.LayoutId = views.LayoutId;
				widget.Templates.Clear();
				widget.Lists.Clear();
				widget.EmptyViews.Clear();
			}
			Apply(widget, views, widget.Root, 0, null);
		}

		private static View Inflate(int layoutId) =>
			LayoutInflater.From(Application.Context).Inflate(layoutId, (ViewGroup)null, false);

		/// <summary>Applies recorded operations onto views. For a list item, listId names its list and
		/// fillIns collects its views that carry a fill-in intent. Like Android, an operation for a
		/// view the layout does not have is skipped.</summary>
		private static void Apply(Widget widget, RemoteViews views, View root, int listId, List<View> fillIns)
		{
			foreach (var (op, viewId, arg) in views.Ops)
			{
				var view = root.FindViewById(viewId);
				switch (op)
				{
					case "text":
						if (view is TextView text) text.Text = (string)arg;
						break;
					case "bitmap":
						if (view is ImageView image) image.SetImageBitmap((Android.Graphics.Bitmap)arg);
						break;
					case "visibility":
						if (view != null) view.Visibility = (ViewStates)arg;
						break;
					case "click":
						view?.SetOnClickListener(new ClickSender(() => ((PendingIntent)arg).Send()));
						break;
					case "template":
						widget.Templates[viewId] = (PendingIntent)arg;
						break;
					case "fillin":
						if (view == null || listId == 0) break;
						var fillIn = (Intent)arg;
						view.SetOnClickListener(new ClickSender(() =>
						{
							if (widget.Templates.TryGetValue(listId, out var template)) template.Send(Application.Context, Result.Ok, fillIn);
							else Device.Print("widget", "list " + AppRes.Name(listId) + " has no click template: nothing happens");
						}));
						fillIns?.Add(view);
						break;
					case "empty":
						widget.EmptyViews[viewId] = (int)arg;
						break;
					case "adapter":
						SetAdapter(widget, viewId, (Intent)arg);
						break;
				}
			}
		}

		/// <summary>Binds a list to the RemoteViewsService the intent names. As on Android, an intent
		/// equal to the one bound already (extras aside) keeps the items shown.</summary>
		private static void SetAdapter(Widget widget, int listId, Intent intent)
		{
			var key = intent.ComponentType?.FullName + "|" + intent.Action + "|" + intent.Data + "|" + intent.Type;
			if (widget.Lists.TryGetValue(listId, out var existing) && existing.Key == key) return;
			if (intent.ComponentType == null || !typeof(RemoteViewsService).IsAssignableFrom(intent.ComponentType)) return;
			if (!Services.TryGetValue(intent.ComponentType, out var service))
			{
				service = (RemoteViewsService)Activator.CreateInstance(intent.ComponentType, true);
				Services[intent.ComponentType] = service;
				service.OnCreate();
			}
			var adapter = new ListAdapter { Key = key, Factory = service.OnGetViewFactory(intent) };
			widget.Lists[listId] = adapter;
			adapter.Factory.OnCreate();
			adapter.Factory.OnDataSetChanged();
			Fill(widget, listId, adapter);
		}

		/// <summary>Shows the factory's items in the list, each its RemoteViews inflated and applied.</summary>
		private static void Fill(Widget widget, int listId, ListAdapter adapter)
		{
			var list = widget.Root.FindViewById(listId) as ViewGroup;
			if (list == null) return;
			list.RemoveAllViews();
			adapter.Items.Clear();
			// Of the factory, only Count and GetViewAt are called, and every item is inflated at
			// once. Android's adapter also calls GetLoadingView, GetViewTypeCount, HasStableIds
			// and GetItemId.
			var count = adapter.Factory.Count;
			for (var i = 0; i < count; i++)
			{
				var views = adapter.Factory.GetViewAt(i);
				if (views == null) continue;
				var item = Inflate(views.LayoutId);
				var fillIns = new List<View>();
				Apply(widget, views, item, listId, fillIns);
				list.AddView(item);
				adapter.Items.Add((item, fillIns));
			}
			// The empty view's visibility is set only here. An "empty" op recorded after the
			// "adapter" op therefore has no effect until the next fill. Android's
			// AdapterView.SetEmptyView updates the empty state as soon as it is called.
			if (widget.EmptyViews.TryGetValue(listId, out var emptyId) && widget.Root.FindViewById(emptyId) is View empty)
			{
				empty.Visibility = count == 0 ? ViewStates.Visible : ViewStates.Gone;
				list.Visibility = count == 0 ? ViewStates.Gone : ViewStates.Visible;
			}
		}

		private sealed class ClickSender : Java.Lang.Object, View.IOnClickListener
		{
			private readonly System.Action _send;
			public ClickSender(System.Action send) { _send = send; }
			public void OnClick(View v) => _send();
		}

		private static Widget Find(string id)
		{
			var widget = int.TryParse(id, out var n) ? Placed.FirstOrDefault(w => w.Id == n) : null;
			if (widget == null) Device.Print("widget", "no widget " + id + "; `widgets` lists them");
			else if (widget.Root == null) Device.Print("widget", "widget " + id + " shows nothing yet");
			return widget?.Root == null ? null : widget;
		}

		[ConsoleCommand("widget add", "widget add CLASS  (places a home-screen widget of that provider class)")]
		private static void AddCommand(string[] args)
		{
			var type = args.Length > 0 ? Device.FindType(args[0]) : null;
			if (type == null || type.IsAbstract || !typeof(AppWidgetProvider).IsAssignableFrom(type))
			{
				var known = Device.App.GetTypes().Where(t => !t.IsAbstract && typeof(AppWidgetProvider).IsAssignableFrom(t)).Select(t => t.Name);
				Device.Print("widget", "no widget provider " + (args.Length > 0 ? args[0] : "") + "; providers: " + string.Join(", ", known));
				return;
			}
			Add(type);
		}

		[ConsoleCommand("widgets", "widgets  (shows the home-screen widgets and their views)")]
		private static void ListCommand(string[] args)
		{
			Device.Print("widgets", Placed.Count + " placed");
			foreach (var widget in Placed)
			{
				Device.Print("widgets", "widget " + widget.Id + " " + widget.Provider.Name + (widget.Root == null ? " (nothing shown yet)" : " layout " + AppRes.Name(widget.LayoutId)));
				if (widget.Root == null) continue;
				var text = new StringWriter();
				Screen.Dump(widget.Root, text);
				foreach (var line in text.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0))
				{
					Device.Print("widgets", "  " + line);
				}
			}
		}

		[ConsoleCommand("widget tap", "widget tap W ID  (taps the view of that id on widget W)")]
		private static void TapCommand(string[] args)
		{
			if (args.Length < 2) { Device.Print("widget", "usage: widget tap W ID"); return; }
			var widget = Find(args[0]);
			if (widget == null) return;
			var id = AppRes.Id("id", args[1]);
			var view = id == 0 ? null : widget.Root.FindViewById(id);
			if (view == null || !view.IsShown)
			{
				Device.Print("widget", "widget " + widget.Id + " shows no " + args[1]);
				return;
			}
			if (!view.PerformClick()) Device.Print("widget", args[1] + ": nothing happens");
		}

		[ConsoleCommand("widget item", "widget item W LISTID N  (taps the N-th item, from 1, of list LISTID on widget W)")]
		private static void ItemCommand(string[] args)
		{
			if (args.Length < 3 || !int.TryParse(args[2], out var n)) { Device.Print("widget", "usage: widget item W LISTID N"); return; }
			var widget = Find(args[0]);
			if (widget == null) return;
			var listId = AppRes.Id("id", args[1]);
			var list = listId == 0 ? null : widget.Root.FindViewById(listId);
			if (list == null || !list.IsShown || !widget.Lists.TryGetValue(listId, out var adapter))
			{
				Device.Print("widget", "widget " + widget.Id + " shows no list " + args[1]);
				return;
			}
			if (n < 1 || n > adapter.Items.Count)
			{
				Device.Print("widget", "list " + args[1] + " has " + adapter.Items.Count + " items");
				return;
			}
			var target = adapter.Items[n - 1].fillIns.FirstOrDefault(v => v.IsShown);
			if (target == null)
			{
				Device.Print("widget", "item " + n + ": nothing happens");
				return;
			}
			target.PerformClick();
		}
	}
}
