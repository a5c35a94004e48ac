// Stand-in for Android.Views' menus of Mono.Android (IMenu, IMenuItem, MenuInflater): menus read
// from the app's res/menu XML. An activity's options menu is created after its OnCreate and its
// items are shown on the device screen, where the console can tap them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using StandIn;

namespace Android.Views
{
	public interface IMenuItem
	{
		int ItemId { get; }
		IMenuItem SetVisible(bool visible);
		IMenuItem SetEnabled(bool enabled);
	}

	public interface IMenu
	{
		IMenuItem Add(int groupId, int itemId, int order, string title);
	}

	internal sealed class MenuItem : Java.Lang.Object, IMenuItem
	{
		public MenuItem(int id, string title) { ItemId = id; Title = title; }
		public int ItemId { get; }
		public string Title { get; private set; }
		public bool IsVisible { get; private set; } = true;
		public bool IsEnabled { get; private set; } = true;
		public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
		public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
		public string ConsoleName => ItemId > 0 ? AppRes.Name(ItemId) : Title;
	}

	internal sealed class Menu : Java.Lang.Object, IMenu
	{
		public readonly List<MenuItem> Items = new List<MenuItem>();

		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new MenuItem(itemId, title);
			Items.Add(item);
			return item;
		}
	}

	public class MenuInflater : Java.Lang.Object
	{
		public MenuInflater(Context context) { }

		/// <summary>Adds the items of res/menu/NAME.xml (groups flattened) to the menu.</summary>
		public void Inflate(int menuRes, IMenu menu)
		{
			foreach (var item in AppRes.Xml(menuRes).Root.Descendants().Where(e => e.Name.LocalName == "item"))
			{
				var id = AppRes.IdOfReference((string)item.Attribute(AppRes.AndroidNs + "id"));
				var added = menu.Add(0, id, 0, AppRes.Resolve((string)item.Attribute(AppRes.AndroidNs + "title")) ?? "");
				if ((string)item.Attribute(AppRes.AndroidNs + "visible") == "false") added.SetVisible(false);
				if ((string)item.Attribute(AppRes.AndroidNs + "enabled") == "false") added.SetEnabled(false);
			}
		}
	}

	/// <summary>The options menus of the activities, created when an activity's OnCreate is done.</summary>
	internal static class OptionsMenus
	{
		private static readonly Dictionary<Activity, Menu> Menus = new Dictionary<Activity, Menu>();

		[DeviceBoot]
		private static void Boot()
		{
			Menus.Clear();
			Device.ActivityStage += (activity, stage) =>
			{
				if (stage == "create") Create(activity);
				else if (stage == "destroy") Menus.Remove(activity);
			};
		}

		private static void Create(Activity activity)
		{
			var method = activity.GetType().GetMethod("OnCreateOptionsMenu", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(IMenu) }, null);
			if (method == null || method.DeclaringType == typeof(Activity) || method.DeclaringType.Assembly == typeof(Activity).Assembly) return;
			var menu = new Menu();
			if (activity.OnCreateOptionsMenu(menu))
			{
				activity.OnPrepareOptionsMenu(menu);
				Menus[activity] = menu;
			}
		}

		/// <summary>The shown items of an activity's options menu.</summary>
		public static IEnumerable<MenuItem> ItemsOf(Activity activity) =>
			activity != null && Menus.TryGetValue(activity, out var menu) ? menu.Items.Where(i => i.IsVisible) : Enumerable.Empty<MenuItem>();
	}
}
