// Stand-in for Android.App's Notification and Service.StartForeground of Mono.Android, and for Android.Support.V4.App's NotificationCompat
// and NotificationManagerCompat: notifications go onto the stand-in device's notification shade
// (StandIn.NotificationShade), which the console lists and taps.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using StandIn;

namespace Android.App
{
	public enum NotificationVisibility { Public = 1 }

	public enum NotificationPriority { Default = 0, High = 1 }

	[Flags]
	public enum NotificationFlags { OngoingEvent = 2, ForegroundService = 64 }

	public class Notification : Java.Lang.Object
	{
		public const string ExtraTitle = "android.title";
		public const string ExtraText = "android.text";

		public Bundle Extras { get; } = new Bundle();
		public PendingIntent ContentIntent { get; set; }
		public int Color { get; set; }
		public int Priority { get; set; }
		public NotificationVisibility Visibility { get; set; }
		public NotificationFlags Flags { get; set; }
		public string ChannelId { get; set; }
		public int Icon { get; set; }
		public Bitmap LargeIcon { get; set; }
		public Action[] Actions { get; set; } = new Action[0];

		/// <summary>The style the builder was given (e.g. MediaStyle), for the stand-in's listing.</summary>
		internal object Style;

		public class Action : Java.Lang.Object
		{
			public Action(int icon, string title, PendingIntent intent)
			{
				Icon = icon;
				Title = title;
				ActionIntent = intent;
			}

			public int Icon { get; }
			public string Title { get; }
			public PendingIntent ActionIntent { get; }
		}
	}

	public abstract partial class Service
	{
		/// <summary>Shows the notification as this service's; it goes when the service ends.</summary>
		public void StartForeground(int id, Notification notification)
		{
			notification.Flags |= NotificationFlags.ForegroundService;
			NotificationShade.Notify(id, notification, this);
		}
	}
}

namespace Android.Support.V4.App
{
	using Android.App;

	public class NotificationCompat : Java.Lang.Object
	{
		public const int PriorityLow = -1;
		public const int PriorityMin = -2;

		public abstract class Style : Java.Lang.Object { }

		public class Builder : Java.Lang.Object
		{
			private readonly Notification _n = new Notification();
			private readonly List<Notification.Action> _actions = new List<Notification.Action>();

			public Builder(Context context, string channelId) { _n.ChannelId = channelId; }

			public Builder SetSmallIcon(int icon) { _n.Icon = icon; return this; }
			public Builder SetVisibility(int visibility) { _n.Visibility = (NotificationVisibility)visibility; return this; }
			public Builder SetPriority(int priority) { _n.Priority = priority; return this; }
			/// <summary>
			/// The sound and the vibrate pattern are dropped here, and so is the pattern on the
			/// next line; Android's builder sets them on the notification it builds.
			/// </summary>
			public Builder SetSound(Android.Net.Uri sound) => this;
			public Builder SetVibrate(long[] pattern) => this;
			public Builder SetContentTitle(string title) { _n.Extras.PutString(Notification.ExtraTitle, title); return this; }
			public Builder SetContentText(string text) { _n.Extras.PutString(Notification.ExtraText, text); return this; }
			public Builder SetLargeIcon(Bitmap icon) { _n.LargeIcon = icon; return this; }
			public Builder SetColor(int argb) { _n.Color = argb; return this; }
			public Builder SetContentIntent(PendingIntent intent) { _n.ContentIntent = intent; return this; }
			public Builder SetStyle(Style style) { _n.Style = style; return this; }

			public Builder SetOngoing(bool ongoing)
			{
				_n.Flags = ongoing ? _n.Flags | NotificationFlags.OngoingEvent : _n.Flags & ~NotificationFlags.OngoingEvent;
				return this;
			}

			public Builder AddAction(int icon, string title, PendingIntent intent)
			{
				_actions.Add(new Notification.Action(icon, title, intent));
				return this;
			}

			/// <summary>A new notification each time, as Android's builder gives.</summary>
			public Notification Build()
			{
				var n = new Notification
				{
					ContentIntent = _n.ContentIntent,
					Color = _n.Color,
					Priority = _n.Priority,
					Visibility = _n.Visibility,
					Flags = _n.Flags,
					ChannelId = _n.ChannelId,
					Icon = _n.Icon,
					LargeIcon = _n.LargeIcon,
					Actions = _actions.ToArray(),
					Style = _n.Style
				};
				foreach (var key in _n.Extras.KeySet()) n.Extras.PutString(key, _n.Extras.GetString(key));
				return n;
			}
		}
	}

	public sealed class NotificationManagerCompat : Java.Lang.Object
	{
		private NotificationManagerCompat() { }

		public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

		public void Notify(int id, Notification notification) => NotificationShade.Notify(id, notification, null);
	}
}
