// Stand-in for the Android Support Library's activities (Android.Support.V4.App.FragmentActivity,
// Android.Support.V7.App.AppCompatActivity) and widgets (Toolbar,
// SwipeRefreshLayout, DrawerLayout, FloatingActionButton).
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.Support.V4.App
{
	public class FragmentActivity : Android.App.Activity
	{
	}
}

namespace Android.Support.V7.App
{
	public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		/// <summary>The toolbar becomes the action bar: it shows the activity's title unless given one.</summary>
		public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
		{
			if (toolbar == null)
			{
				return;
			}
			if (toolbar.Title == null) toolbar.Title = Title;
		}
	}
}

namespace Android.Support.V7.Widget
{
	public class Toolbar : ViewGroup
	{
		private View.IOnClickListener _navigationListener;

		public Toolbar(Context context) : base(context) { }

		public string Title { get; set; }
		public string Subtitle { get; set; }

		public event EventHandler<NavigationClickEventArgs> NavigationClick;

		public void SetNavigationOnClickListener(View.IOnClickListener listener) => _navigationListener = listener;

		private bool HasNavigation => _navigationListener != null || NavigationClick != null;

		/// <summary>The console's `tap toolbar` presses the navigation (up) button.</summary>
		public override bool PerformClick()
		{
			if (!Enabled) return false;
			if (_navigationListener != null || NavigationClick != null)
			{
				_navigationListener?.OnClick(this);
				NavigationClick?.Invoke(this, new NavigationClickEventArgs(this));
				return true;
			}
			return base.PerformClick();
		}

		protected internal override void ApplyXmlAttribute(string name, string value)
		{
			if (name == "title") Title = AppRes.Resolve(value);
			else if (name == "subtitle") Subtitle = AppRes.Resolve(value);
			else base.ApplyXmlAttribute(name, value);
		}

		public override string Describe() =>
			"Toolbar" + (string.IsNullOrEmpty(Title) ? "" : " " + TextView.Quote(Title)) + (HasNavigation ? " [up]" : "") + StateText();

		public class NavigationClickEventArgs : EventArgs
		{
			public NavigationClickEventArgs(View view) { View = view; }
			public View View { get; }
		}
	}
}

namespace Android.Support.V4.Widget
{
	public class SwipeRefreshLayout : ViewGroup
	{
		public interface IOnRefreshListener
		{
			void OnRefresh();
		}

		private IOnRefreshListener _listener;

		public SwipeRefreshLayout(Context context) : base(context) { }

		public bool Refreshing { get; set; }

		public event EventHandler Refresh;

		public void SetOnRefreshListener(IOnRefreshListener listener) => _listener = listener;

		/// <summary>A pull-down: the spinner shows and the listener is told to refresh.</summary>
		internal void PullDown()
		{
			if (!Enabled || Refreshing) return;
			Refreshing = true;
			_listener?.OnRefresh();
			Refresh?.Invoke(this, EventArgs.Empty);
		}

		public override string Describe() => "SwipeRefreshLayout" + (Refreshing ? " [refreshing]" : "") + StateText();
	}

	/// <summary>
	/// This is an empty subclass, so unlike Android's DrawerLayout it has no drawer to open or
	/// close.
	/// </summary>
	public class DrawerLayout : ViewGroup
	{
		public DrawerLayout(Context context) : base(context) { }
	}
}

namespace Android.Support.Design.Widget
{
	public class FloatingActionButton : ImageButton
	{
		public FloatingActionButton(Context context) : base(context) { }
	}
}
