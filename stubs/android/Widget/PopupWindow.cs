// Stand-in for Android.Widget.PopupWindow and Toast of Mono.Android: a shown popup is a window of
// kind "popup" on the device screen; a toast is printed.
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using StandIn;

namespace Android.Widget
{
	public class PopupWindow : Java.Lang.Object, IScreenWindow
	{
		public interface IOnDismissListener
		{
			void OnDismiss();
		}

		private IOnDismissListener _dismissListener;
		private Activity _activity;

		public PopupWindow(View contentView, int width, int height, bool focusable)
		{
			ContentView = contentView;
			Width = width;
			Height = height;
			Focusable = focusable;
		}

		public View ContentView { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool Focusable { get; set; }
		public bool IsShowing { get; private set; }

		public event EventHandler DismissEvent;

		public void SetOnDismissListener(IOnDismissListener listener) => _dismissListener = listener;

		/// <summary>Shows the content over the window of parent (its activity).</summary>
		public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => Show(parent);

		private void Show(View parent)
		{
			if (IsShowing || ContentView == null) return;
			IsShowing = true;
			_activity = parent?.Context as Activity ?? ContentView.Context as Activity;
			if (ContentView.LayoutParameters == null)
			{
				ContentView.LayoutParameters = new ViewGroup.LayoutParams(Width, Height);
			}
			DeviceConsole.Windows.Add(new StandIn.Window { Kind = "popup", Root = ContentView, Owner = this });
		}

		/// <summary>Closes the popup, then calls the dismiss listener and raises DismissEvent.</summary>
		public void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			DeviceConsole.Windows.RemoveAll(w => w.Owner == this);
			_dismissListener?.OnDismiss();
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		Activity IScreenWindow.Activity => _activity;

		/// <summary>A focusable popup takes the back key and closes.</summary>
		bool IScreenWindow.OnBack()
		{
			if (!Focusable) return false;
			Dismiss();
			return true;
		}
	}

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		private string _text;

		private Toast(string text, ToastLength duration)
		{
			_text = text;
			Duration = duration;
		}

		public ToastLength Duration { get; set; }

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

		public void Show() => Device.Print("toast", _text);
	}
}
