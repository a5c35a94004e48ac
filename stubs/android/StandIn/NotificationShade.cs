// Stand-in for Android's notification shade: the notifications the app posts, listed and tapped
// from the device console (`notifications`, `notification N [ACTION]`).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace StandIn
{
	public static class NotificationShade
	{
		public sealed class Entry
		{
			public int Id;
			public Notification Notification;
			/// <summary>The service whose foreground notification this is; it goes when the service ends.</summary>
			public Service Owner;

			public string Title => Notification.Extras.GetString(Notification.ExtraTitle);
			public string Text => Notification.Extras.GetString(Notification.ExtraText);
		}

		private static readonly List<Entry> Shown = new List<Entry>();

		/// <summary>The notifications on the shade, oldest first.</summary>
		public static IReadOnlyList<Entry> Entries
		{
			get
			{
				lock (Shown)
				{
					Purge();
					return Shown.ToList();
				}
			}
		}

		internal static void Notify(int id, Notification notification, Service owner)
		{
			lock (Shown)
			{
				Purge();
				var entry = Shown.FirstOrDefault(e => e.Id == id);
				var updated = entry != null;
				if (entry == null)
				{
					entry = new Entry { Id = id };
					Shown.Add(entry);
				}
				entry.Notification = notification;
				if (owner != null) entry.Owner = owner;
				if (entry.Owner != null) notification.Flags |= NotificationFlags.ForegroundService;
				Device.Print("notification", (updated ? "updated " : "posted ") + id + " \"" + entry.Title + "\"");
			}
		}

		/// <summary>A foreground notification goes with its service.</summary>
		private static void Purge()
		{
			foreach (var e in Shown.Where(e => e.Owner != null && !Device.Services.ContainsValue(e.Owner)).ToList())
			{
				Shown.Remove(e);
				Device.Print("notification", "removed " + e.Id + " (" + e.Owner.GetType().Name + " ended)");
			}
		}

		[DeviceBoot]
		private static void Boot()
		{
			lock (Shown)
			{
				Shown.Clear();
			}
		}

		[ConsoleCommand("notifications", "notifications  (lists the notifications: number, id, title, text, actions)")]
		private static void List(string[] args)
		{
			var entries = Entries;
			Device.Print("notifications", entries.Count + " shown");
			for (var i = 0; i < entries.Count; i++)
			{
				var e = entries[i];
				var n = e.Notification;
				var line = (i + 1) + ". id " + e.Id + " \"" + e.Title + "\"";
				if (!string.IsNullOrEmpty(e.Text)) line += " text \"" + e.Text + "\"";
				if ((n.Flags & NotificationFlags.OngoingEvent) != 0) line += " ongoing";
				if (e.Owner != null) line += " foreground " + e.Owner.GetType().Name;
				if (n.Color != 0) line += " colour " + new Android.Graphics.Color(n.Color);
				if (n.Style != null) line += " style " + n.Style.GetType().Name;
				if (n.ContentIntent != null) line += " tap " + n.ContentIntent;
				Device.Print("notifications", line);
				for (var a = 0; a < n.Actions.Length; a++)
				{
					Device.Print("notifications", "   action " + (a + 1) + " \"" + n.Actions[a].Title + "\"");
				}
			}
		}

		[ConsoleCommand("notification", "notification N [ACTION]  (taps notification N (number or id), or its ACTION-th action or the action of that title)")]
		private static void Tap(string[] args)
		{
			var entries = Entries;
			if (args.Length == 0 || !int.TryParse(args[0], out var n))
			{
				Device.Print("notification", "usage: notification N [ACTION]");
				return;
			}
			var entry = n >= 1 && n <= entries.Count ? entries[n - 1] : entries.FirstOrDefault(e => e.Id == n);
			if (entry == null)
			{
				Device.Print("notification", "no notification " + n);
				return;
			}
			if (args.Length == 1)
			{
				if (entry.Notification.ContentIntent == null)
				{
					Device.Print("notification", "tapped " + entry.Id + ": nothing happens");
					return;
				}
				Device.Print("notification", "tapped " + entry.Id + " \"" + entry.Title + "\"");
				// The entry stays on the shade after this tap, even if the notification has
				// AutoCancel set. Android removes an auto-cancel notification when its content is
				// tapped.
				entry.Notification.ContentIntent.Send();
				return;
			}
			var wanted = string.Join(" ", args.Skip(1));
			var actions = entry.Notification.Actions;
			var action = int.TryParse(wanted, out var k) && k >= 1 && k <= actions.Length
				? actions[k - 1]
				: actions.FirstOrDefault(a => string.Equals(a.Title, wanted, StringComparison.OrdinalIgnoreCase));
			if (action == null)
			{
				Device.Print("notification", entry.Id + " has no action " + wanted);
				return;
			}
			Device.Print("notification", "tapped action \"" + action.Title + "\" of " + entry.Id);
			action.ActionIntent?.Send();
		}
	}
}
