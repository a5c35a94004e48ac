// Stand-in for Android.App.PendingIntent of Mono.Android and Android.Support.V4.App's
// TaskStackBuilder and NavUtils: a pending intent remembers an activity or broadcast
// intent and sending it starts the activity or delivers the broadcast on the main looper.
// Like Android's, equal requests (kind, request code, and intents equal but for extras) give
// the same PendingIntent; UpdateCurrent replaces its extras.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using StandIn;

namespace Android.App
{
	[Flags]
	public enum PendingIntentFlags
	{
		OneShot = 0x40000000,
		NoCreate = 0x20000000,
		CancelCurrent = 0x10000000,
		UpdateCurrent = 0x8000000
	}

	public sealed class PendingIntent : Java.Lang.Object
	{
		internal enum Kinds { Activity, Broadcast }

		private static readonly List<PendingIntent> All = new List<PendingIntent>();

		internal Kinds Kind { get; }
		internal int RequestCode { get; }
		/// <summary>The intent it sends (a copy of the one given).</summary>
		internal Intent Intent { get; private set; }
		private bool _oneShot;
		private bool _cancelled;

		private PendingIntent(Kinds kind, int requestCode, Intent intent, bool oneShot)
		{
			Kind = kind;
			RequestCode = requestCode;
			Intent = new Intent(intent);
			_oneShot = oneShot;
		}

		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
			Get(Kinds.Activity, requestCode, intent, flags);

		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
			Get(Kinds.Broadcast, requestCode, intent, flags);

		private static PendingIntent Get(Kinds kind, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			lock (All)
			{
				var existing = All.FirstOrDefault(p => p.Kind == kind && p.RequestCode == requestCode && FilterEquals(p.Intent, intent));
				if ((flags & PendingIntentFlags.NoCreate) != 0) return existing;
				if (existing != null && (flags & PendingIntentFlags.CancelCurrent) != 0)
				{
					existing.Cancel();
					existing = null;
				}
				if (existing != null)
				{
					if ((flags & PendingIntentFlags.UpdateCurrent) != 0) existing.Intent = new Intent(intent);
					return existing;
				}
				var created = new PendingIntent(kind, requestCode, intent, (flags & PendingIntentFlags.OneShot) != 0);
				All.Add(created);
				return created;
			}
		}

		/// <summary>Android's Intent.filterEquals: all but the extras and flags.</summary>
		private static bool FilterEquals(Intent a, Intent b) =>
			a.Action == b.Action && Equals(a.Data, b.Data) && a.Type == b.Type && a.Package == b.Package && a.ComponentType == b.ComponentType;

		public void Cancel()
		{
			lock (All)
			{
				All.Remove(this);
			}
			_cancelled = true;
		}

		public void Send() => Send(null, Result.Canceled, null);

		/// <summary>Sends the intent, filled in with fillIn's fields when given (as a list item's tap does).</summary>
		public void Send(Context context, Result code, Intent fillIn)
		{
			if (_cancelled) throw new CanceledException();
			if (_oneShot) Cancel();
			var intent = new Intent(Intent);
			if (fillIn != null) intent.FillIn(fillIn, 0);
			var from = Application.Context;
			switch (Kind)
			{
				case Kinds.Activity:
					intent.AddFlags(ActivityFlags.NewTask);
					from.StartActivity(intent);
					break;
				case Kinds.Broadcast:
					MainLoop.Post(() => Device.SendBroadcast(from, intent));
					break;
			}
		}

		/// <summary>What a person would read: what the tap opens or sends.</summary>
		public override string ToString() =>
			(Kind == Kinds.Activity ? "opens " : "broadcast to ") +
			(Intent.ComponentType?.Name ?? Intent.Action ?? "?");

		public class CanceledException : Exception
		{
			public CanceledException() : base("PendingIntent was cancelled") { }
		}

		[DeviceBoot]
		private static void Boot()
		{
			lock (All)
			{
				All.Clear();
			}
		}
	}
}

namespace Android.Support.V4.App
{
	/// <summary>Starts a new task of activities: the current activities are finished, the intents started in order.</summary>
	public sealed class TaskStackBuilder : Java.Lang.Object
	{
		private readonly Context _context;
		private readonly List<Intent> _intents = new List<Intent>();

		private TaskStackBuilder(Context context) { _context = context; }

		public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);

		public TaskStackBuilder AddNextIntent(Intent nextIntent)
		{
			_intents.Add(nextIntent);
			return this;
		}

		public void StartActivities()
		{
			var old = Device.Activities.Where(a => !a.IsFinishing).ToList();
			for (var i = 0; i < _intents.Count; i++)
			{
				var intent = new Intent(_intents[i]);
				if (i == 0) intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
				_context.StartActivity(intent);
			}
			foreach (var a in old) a.Finish();
		}
	}

	public static class NavUtils
	{
		/// <summary>Android finds the parent activity in the manifest; the app's activities name
		/// none, so, like Android, this throws.</summary>
		public static void NavigateUpFromSameTask(Android.App.Activity sourceActivity) =>
			throw new ArgumentException("Activity " + sourceActivity.GetType().Name + " does not have a parent activity name specified. (Did you forget to add the android.support.PARENT_ACTIVITY <meta-data>  element in your manifest?)");
	}
}
