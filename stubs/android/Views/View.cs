// Stand-in for Android.Views.View and ViewGroup of Mono.Android: the view tree, ids, visibility,
// sizes from the layout, colours and tints, click/touch listeners, animations, and the text a
// person would read on the device console.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using StandIn;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public enum FeedbackConstants { KeyboardTap = 3 }

	[Flags]
	public enum FeedbackFlags { IgnoreGlobalSetting = 2 }

	public partial class View : Java.Lang.Object
	{
		public interface IOnClickListener
		{
			void OnClick(View v);
		}

		public interface IOnLongClickListener
		{
			bool OnLongClick(View v);
		}

		public interface IOnTouchListener
		{
			bool OnTouch(View v, MotionEvent e);
		}

		private static readonly IBinder Token = new WindowTokenBinder();

		private IOnClickListener _clickListener;
		private IOnLongClickListener _longClickListener;
		private string _consoleName;

		public View(Context context) { Context = context; }

		public Context Context { get; internal set; }
		public int Id { get; set; } = -1;
		public ViewStates Visibility { get; set; } = ViewStates.Visible;
		public bool Enabled { get; set; } = true;
		public ViewGroup Parent { get; internal set; }
		public IOnTouchListener TouchListener { get; private set; }
		public float Alpha { get; set; } = 1f;
		public string TooltipText { get; set; }
		public Drawable Background { get; set; }
		public ColorStateList BackgroundTintList { get; set; }
		public ColorStateList ForegroundTintList { get; set; }
		public bool Focusable { get; set; } = true;
		public bool FocusableInTouchMode { get; set; }
		public bool Clickable { get; set; }
		public Android.Views.Animations.Animation Animation { get; private set; }

		/// <summary>The layout parameters; a window manager replaces them with its own.</summary>
		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		/// <summary>The size the layout gave the view, kept when a window manager takes it.</summary>
		internal ViewGroup.LayoutParams OwnLayout;

		public event EventHandler Click;
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<TouchEventArgs> Touch;

		public View RootView
		{
			get
			{
				View v = this;
				while (v.Parent != null) v = v.Parent;
				return v;
			}
		}

		public void SetOnClickListener(IOnClickListener l)
		{
			_clickListener = l;
			if (l != null) Clickable = true;
		}

		public void SetOnLongClickListener(IOnLongClickListener l) => _longClickListener = l;
		public void SetOnTouchListener(IOnTouchListener l) => TouchListener = l;

		/// <summary>Raises the click as a tap does: the listener and the Click event.</summary>
		public virtual bool PerformClick()
		{
			if (!Enabled) return false;
			var handled = _clickListener != null || Click != null;
			_clickListener?.OnClick(this);
			Click?.Invoke(this, EventArgs.Empty);
			return handled;
		}

		public virtual bool PerformLongClick()
		{
			if (!Enabled) return false;
			var handled = _longClickListener?.OnLongClick(this) ?? false;
			var args = new LongClickEventArgs(true);
			if (LongClick != null)
			{
				LongClick(this, args);
				handled = handled || args.Handled;
			}
			if (!handled && TooltipText != null)
			{
				// A long press that nothing takes shows the view's tooltip.
				Device.Print("tooltip", TooltipText);
				return true;
			}
			return handled;
		}

		/// <summary>Hands a touch to the touch listener and the Touch event; true when consumed.</summary>
		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (TouchListener != null && Enabled && TouchListener.OnTouch(this, e)) return true;
			if (Touch != null)
			{
				var args = new TouchEventArgs(true, e);
				Touch(this, args);
				if (args.Handled) return true;
			}
			return OnTouchEvent(e);
		}

		/// <summary>The view's own touch handling; a plain view consumes nothing.</summary>
		public virtual bool OnTouchEvent(MotionEvent e) => false;

		public bool HasTouchHandlers => TouchListener != null || Touch != null;

		public View FindViewById(int id) => FindViewTraversal(id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

		protected internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

		/// <summary>Shown on screen: this view and its ancestors are visible.</summary>
		public bool IsShown
		{
			get
			{
				for (View v = this; v != null; v = v.Parent)
				{
					if (v.Visibility != ViewStates.Visible) return false;
				}
				return true;
			}
		}

		public int Width => Measure(true, false);
		public int Height => Measure(false, false);

		/// <summary>A size from the layout: a fixed size, the parent's (match_parent) or the
		/// content's (wrap_content). Inside a wrapping parent, match_parent wraps too.</summary>
		internal int Measure(bool horizontal, bool insideWrap)
		{
			var lp = LayoutParameters is WindowManagerLayoutParams && OwnLayout != null ? OwnLayout : LayoutParameters;
			var spec = lp == null ? ViewGroup.LayoutParams.WrapContent : horizontal ? lp.Width : lp.Height;
			if (spec >= 0) return spec;
			if (spec == ViewGroup.LayoutParams.MatchParent && !insideWrap)
			{
				if (Parent != null) return Parent.Measure(horizontal, false);
				return horizontal ? Screen.DisplayWidth : Screen.DisplayHeight;
			}
			return WrapSize(horizontal);
		}

		/// <summary>The size of the content: 48dp for a leaf view.</summary>
		protected internal virtual int WrapSize(bool horizontal) => AppRes.Pixels("48dp");

		public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Android.Support.V4.Content.ContextCompat.GetDrawable(Context, resid);
		public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

		/// <summary>A haptic buzz, printed since a person feels it.</summary>
		public bool PerformHapticFeedback(FeedbackConstants feedbackConstant, FeedbackFlags flags)
		{
			Device.Print("haptic", feedbackConstant.ToString());
			return true;
		}

		public bool Post(Action action)
		{
			MainLoop.Post(action);
			return true;
		}

		/// <summary>Shown in a window: an activity's content, a popup, dialog or overlay.</summary>
		public bool IsAttachedToWindow => Screen.IsInWindow(RootView);

		public IBinder WindowToken => IsAttachedToWindow ? Token : null;

		public bool RequestFocus()
		{
			if (!Focusable && !FocusableInTouchMode) return false;
			return true;
		}

		/// <summary>Runs the animation through the looper: start now, end after its duration.</summary>
		public void StartAnimation(Android.Views.Animations.Animation animation)
		{
			Animation = animation;
			animation.Run(this);
		}

		public void ClearAnimation()
		{
			Animation?.Cancel();
			Animation = null;
		}

		/// <summary>Applies one attribute of the view's layout XML element (local name, raw value).</summary>
		protected internal virtual void ApplyXmlAttribute(string name, string value)
		{
			switch (name)
			{
				case "id":
					var id = AppRes.IdOfReference(value);
					if (id != 0) Id = id;
					break;
				case "visibility":
					Visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
					break;
				case "enabled":
					Enabled = value != "false";
					break;
				case "clickable":
					Clickable = value == "true";
					break;
				case "focusable":
					Focusable = value != "false";
					break;
				case "focusableInTouchMode":
					FocusableInTouchMode = value == "true";
					break;
				case "tooltipText":
					TooltipText = AppRes.Resolve(value);
					break;
				case "alpha":
					Alpha = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case "layout_width":
					LayoutParameters = new ViewGroup.LayoutParams(LayoutSize(value), LayoutParameters?.Height ?? ViewGroup.LayoutParams.WrapContent);
					break;
				case "layout_height":
					LayoutParameters = new ViewGroup.LayoutParams(LayoutParameters?.Width ?? ViewGroup.LayoutParams.WrapContent, LayoutSize(value));
					break;
				case "background":
					var background = AppRes.Resolve(value);
					if (background.StartsWith("#")) SetBackgroundColor(Color.ParseColor(background));
					else if (background.StartsWith("@")) SetBackgroundResource(AppRes.IdOfReference(background));
					break;
				case "backgroundTint":
					BackgroundTintList = XmlColor(value);
					break;
				case "foregroundTint":
					ForegroundTintList = XmlColor(value);
					break;
			}
		}

		/// <summary>match_parent, wrap_content or a size such as "48dp".</summary>
		internal static int LayoutSize(string value) =>
			value == "match_parent" || value == "fill_parent" ? ViewGroup.LayoutParams.MatchParent
			: value == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
			: AppRes.Pixels(value);

		/// <summary>A colour attribute ("#RRGGBB" or a @color reference) as a colour state list; null when it names none.</summary>
		internal static ColorStateList XmlColor(string value)
		{
			var text = AppRes.Resolve(value);
			return text != null && text.StartsWith("#") ? ColorStateList.ValueOf(Color.ParseColor(text)) : null;
		}

		/// <summary>The name a person uses on the console for this view: its id name by default.</summary>
		public virtual string ConsoleName => _consoleName ?? (Id > 0 ? AppRes.Name(Id) : null);

		/// <summary>Gives a view without an id a name on the console (e.g. "dialog:positive").</summary>
		public void SetConsoleName(string name) => _consoleName = name;

		/// <summary>One line for the console's screen command, without the name; null shows nothing.</summary>
		public virtual string Describe() => GetType().Name + StateText();

		/// <summary>" [disabled]" and the like, for Describe.</summary>
		protected string StateText() => Enabled ? "" : " [disabled]";

		/// <summary>The views the console lists below this one (children of a group, items of a list).</summary>
		public virtual IEnumerable<View> ConsoleChildren => Enumerable.Empty<View>();

		/// <summary>True for lists: the console numbers the children as items #1, #2...</summary>
		public virtual bool ConsoleItems => false;

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		private sealed class WindowTokenBinder : Java.Lang.Object, IBinder { }
	}

	public partial class ViewGroup : View
	{
		private readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public int ChildCount => _children.Count;

		public virtual void AddView(View child) => AddView(child, -1);

		public virtual void AddView(View child, int index)
		{
			child.Parent?.RemoveView(child);
			child.Parent = this;
			if (index < 0 || index > _children.Count) _children.Add(child);
			else _children.Insert(index, child);
		}

		public virtual void RemoveView(View child)
		{
			if (_children.Remove(child)) child.Parent = null;
		}

		public virtual void RemoveAllViews()
		{
			foreach (var c in _children) c.Parent = null;
			_children.Clear();
		}

		protected internal override View FindViewTraversal(int id)
		{
			if (Id == id) return this;
			foreach (var c in _children)
			{
				var found = c.FindViewTraversal(id);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>A group wraps its largest shown child; an empty group is 0.</summary>
		protected internal override int WrapSize(bool horizontal)
		{
			var size = 0;
			foreach (var c in _children)
			{
				if (c.Visibility == ViewStates.Gone) continue;
				size = Math.Max(size, c.Measure(horizontal, true));
			}
			return size;
		}

		public override IEnumerable<View> ConsoleChildren => _children;

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}
	}
}
