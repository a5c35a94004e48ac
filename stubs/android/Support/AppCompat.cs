// Stand-in for the Android Support Library's activities (Android.Support.V4.App.FragmentActivity,
// Android.Support.V7.App.AppCompatActivity and its ActionBar) and widgets (Toolbar,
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
		public ActionBar SupportActionBar { get; private set; }

		/// <summary>The toolbar becomes the action bar: it shows the activity's title unless given one.</summary>
		public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
		{
			if (toolbar == null)
			{
				SupportActionBar = null;
				return;
			}
			SupportActionBar = new ActionBar(this, toolbar);
			if (toolbar.Title == null) toolbar.Title = Title;
		}

		public virtual bool OnSupportNavigateUp() => false;
	}

	public class ActionBar : Java.Lang.Object
	{
		private readonly Android.App.Activity _activity;
		private readonly Android.Support.V7.Widget.Toolbar _toolbar;

		internal ActionBar(Android.App.Activity activity, Android.Support.V7.Widget.Toolbar toolbar)
		{
			_activity = activity;
			_toolbar = toolbar;
			toolbar.ActionBarOf = this;
		}

		internal bool HomeAsUp;

		public string Title
		{
			get => _toolbar.Title;
			set => _toolbar.Title = value;
		}

		public bool IsShowing => _toolbar.Visibility == ViewStates.Visible;

		/// <summary>The up arrow: tapping it sends Android.Resource.Id.Home to OnOptionsItemSelected.</summary>
		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
		public void SetHomeButtonEnabled(bool enabled) { }
		public void SetDisplayShowTitleEnabled(bool showTitle) { }
		public void SetDisplayShowHomeEnabled(bool showHome) { }
		public void Hide() => _toolbar.Visibility = ViewStates.Gone;
		public void Show() => _toolbar.Visibility = ViewStates.Visible;

		internal void Up()
		{
			if (_activity is AppCompatActivity compat && compat.OnSupportNavigateUp()) return;
			_activity.OnOptionsItemSelected(new MenuItem(Android.Resource.Id.Home, "Up"));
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
		public int NavigationIconResource { get; private set; }
		internal Android.Support.V7.App.ActionBar ActionBarOf;

		public event EventHandler<NavigationClickEventArgs> NavigationClick;

		public void SetNavigationOnClickListener(View.IOnClickListener listener) => _navigationListener = listener;
		public void SetNavigationIcon(int resId) => NavigationIconResource = resId;

		private bool HasNavigation => _navigationListener != null || NavigationClick != null || (ActionBarOf?.HomeAsUp ?? false);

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
			if (ActionBarOf != null && ActionBarOf.HomeAsUp)
			{
				ActionBarOf.Up();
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
		public void SetColorSchemeColors(params int[] colors) { }
		public void SetColorSchemeResources(params int[] colorResIds) { }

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

	public class DrawerLayout : ViewGroup
	{
		public DrawerLayout(Context context) : base(context) { }

		public bool DrawerOpen { get; private set; }

		public void OpenDrawer(int gravity) => DrawerOpen = true;
		public void OpenDrawer(GravityFlags gravity) => DrawerOpen = true;
		public void CloseDrawer(int gravity) => DrawerOpen = false;
		public void CloseDrawer(GravityFlags gravity) => DrawerOpen = false;
		public void CloseDrawers() => DrawerOpen = false;
		public bool IsDrawerOpen(int gravity) => DrawerOpen;
		public bool IsDrawerOpen(GravityFlags gravity) => DrawerOpen;
	}
}

namespace Android.Support.Design.Widget
{
	public class FloatingActionButton : ImageButton
	{
		public FloatingActionButton(Context context) : base(context) { }

		public void Show() => Visibility = ViewStates.Visible;
		public void Hide() => Visibility = ViewStates.Gone;
	}
}
