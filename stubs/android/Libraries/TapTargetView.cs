// Stand-in for the TapTargetView library (Com.Getkeepsafe.Taptargetview): ShowFor puts a tap target
// over the activity as a window of kind "target"; the console's `tap target` calls the listener's
// OnTargetClick and the back key its OnTargetCancel (both dismiss it by default).
using System;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Com.Getkeepsafe.Taptargetview
{
	public class TapTarget : Java.Lang.Object
	{
		private TapTarget(View view, string title, string description)
		{
			View = view;
			Title = title;
			Description = description;
		}

		internal View View { get; }
		internal string Title { get; }
		internal string Description { get; }
		internal bool IsCancelable { get; private set; } = true;

		public static TapTarget ForView(View view, string title, string description) => new TapTarget(view, title, description);
	}

	public class TapTargetView : View, IScreenWindow
	{
		private readonly Activity _activity;
		private readonly TapTarget _target;
		private readonly Listener _listener;

		private TapTargetView(Activity activity, TapTarget target, Listener listener) : base(activity)
		{
			_activity = activity;
			_target = target;
			_listener = listener ?? new Listener();
			SetConsoleName("target");
		}

		public bool IsVisible { get; private set; }

		public static TapTargetView ShowFor(Activity activity, TapTarget target, Listener listener)
		{
			var view = new TapTargetView(activity, target, listener) { IsVisible = true };
			DeviceConsole.Windows.Add(new StandIn.Window { Kind = "target", Title = target.Title, Root = view, Owner = view });
			Device.Print("target", target.Title + (target.Description != null ? ": " + target.Description : ""));
			return view;
		}

		/// <summary>A tap on the target (the console's `tap target`).</summary>
		public override bool PerformClick()
		{
			if (!IsVisible) return false;
			_listener.OnTargetClick(this);
			return true;
		}

		public override bool PerformLongClick()
		{
			if (!IsVisible) return false;
			_listener.OnTargetLongClick(this);
			return true;
		}

		public void Dismiss(bool tappedTarget)
		{
			if (!IsVisible) return;
			IsVisible = false;
			DeviceConsole.Windows.RemoveAll(w => w.Owner == this);
			_listener.OnTargetDismissed(this, tappedTarget);
		}

		public override string Describe() =>
			"TapTarget " + TextView.Quote(_target.Title) + (_target.Description != null ? " " + TextView.Quote(_target.Description) : "")
			+ (_target.View?.ConsoleName != null ? " on " + _target.View.ConsoleName : "");

		Activity IScreenWindow.Activity => _activity;

		/// <summary>Back cancels a cancelable target; otherwise it goes to the activity.</summary>
		bool IScreenWindow.OnBack()
		{
			if (!_target.IsCancelable) return false;
			_listener.OnTargetCancel(this);
			return true;
		}

		public class Listener : Java.Lang.Object
		{
			public virtual void OnTargetClick(TapTargetView view) => view.Dismiss(true);
			public virtual void OnTargetLongClick(TapTargetView view) => OnTargetClick(view);
			public virtual void OnTargetCancel(TapTargetView view) => view.Dismiss(false);
				public virtual void OnTargetDismissed(TapTargetView view, bool userInitiated) { }
		}
	}
}
