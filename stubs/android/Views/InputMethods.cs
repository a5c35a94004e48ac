// Stand-in for Android.Views.InputMethods.InputMethodManager of Mono.Android: the soft keyboard is
// printed as it shows and hides; the back key hides a shown keyboard first.
using System;
using Android.Content;
using Android.OS;
using StandIn;

namespace Android.Views.InputMethods
{
	[Flags]
	public enum ShowFlags { Implicit = 1 }

	[Flags]
	public enum HideSoftInputFlags { }

	public class InputMethodManager : Java.Lang.Object
	{
		/// <summary>Whether the soft keyboard is on screen.</summary>
		public static bool KeyboardShown { get; private set; }

		/// <summary>The view typed into; when it is no longer shown, neither is the keyboard.</summary>
		private static View _target;

		public bool ShowSoftInput(View view, ShowFlags flags)
		{
			if (view == null || !view.IsShown) return false;
			view.RequestFocus();
			_target = view;
			if (!KeyboardShown)
			{
				KeyboardShown = true;
				Device.Print("keyboard", "shown");
			}
			return true;
		}

		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			if (!KeyboardShown) return false;
			Hide();
			return true;
		}

		private static void Hide()
		{
			KeyboardShown = false;
			Device.Print("keyboard", "hidden");
		}

		/// <summary>The back key hides a shown keyboard first; true when it did.</summary>
		internal static bool BackHides()
		{
			if (!KeyboardShown) return false;
			if (_target != null && !_target.IsShown)
			{
				KeyboardShown = false;
				return false;
			}
			Hide();
			return true;
		}

		[DeviceBoot]
		private static void Boot()
		{
			KeyboardShown = false;
			_target = null;
			Context.SystemServices[Context.InputMethodService] = c => new InputMethodManager();
		}
	}
}
