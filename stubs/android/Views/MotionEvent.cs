// Stand-in for Android.Views.MotionEvent and GestureDetector of Mono.Android: touches carry their
// raw position and the looper's time; the detector finds flings from down/move/up events.
using System;
using Android.Content;

namespace Android.Views
{
	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4 }

	public class MotionEvent : Java.Lang.Object
	{
		public MotionEventActions Action { get; set; }
		public float RawX { get; set; }
		public float RawY { get; set; }
		/// <summary>The position within the view; the stand-in's views sit at the screen's origin.</summary>
		public float GetX() => RawX;
		public float GetY() => RawY;
		public long EventTime { get; set; }
		public long DownTime { get; set; }

		public static MotionEvent Obtain(MotionEvent other) =>
			new MotionEvent { DownTime = other.DownTime, EventTime = other.EventTime, Action = other.Action, RawX = other.RawX, RawY = other.RawY };
	}

	/// <summary>Finds flings (and single taps) in a stream of touches, as Android's detector does:
	/// a fling is an up whose speed over the last move exceeds the minimum fling velocity.</summary>
	public class GestureDetector : Java.Lang.Object
	{
		public interface IOnGestureListener
		{
			bool OnDown(MotionEvent e);
			bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			bool OnSingleTapUp(MotionEvent e);
		}

		public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
		{
			public virtual bool OnDown(MotionEvent e) => false;
			public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
			public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
			public virtual bool OnSingleTapUp(MotionEvent e) => false;
		}

		/// <summary>Android's minimum fling velocity: 50dp per second.</summary>
		private static float MinFlingVelocity => 50 * Android.Util.DisplayMetrics.DeviceDensity;
		/// <summary>Movement under the touch slop (8dp) is still a tap.</summary>
		private static float TouchSlop => 8 * Android.Util.DisplayMetrics.DeviceDensity;

		private readonly IOnGestureListener _listener;
		private MotionEvent _down;
		private MotionEvent _last;
		private bool _moved;

		public GestureDetector(Context context, IOnGestureListener listener) { _listener = listener; }

		public bool OnTouchEvent(MotionEvent e)
		{
			switch (e.Action)
			{
				case MotionEventActions.Down:
					_down = MotionEvent.Obtain(e);
					_last = _down;
					_moved = false;
					return _listener.OnDown(e);
				case MotionEventActions.Move:
					if (_down == null) return false;
					var handled = false;
					if (Math.Abs(e.RawX - _down.RawX) > TouchSlop || Math.Abs(e.RawY - _down.RawY) > TouchSlop) _moved = true;
					if (_moved) handled = _listener.OnScroll(_down, e, _last.RawX - e.RawX, _last.RawY - e.RawY);
					_last = MotionEvent.Obtain(e);
					return handled;
				case MotionEventActions.Up:
					if (_down == null) return false;
					var down = _down;
					var last = _last;
					_down = null;
					if (!_moved && Math.Abs(e.RawX - down.RawX) <= TouchSlop && Math.Abs(e.RawY - down.RawY) <= TouchSlop)
					{
						return _listener.OnSingleTapUp(e);
					}
					// Velocity over the last stretch of the gesture, in pixels per second.
					var from = last != down && e.EventTime > last.EventTime ? last : down;
					var ms = Math.Max(1, e.EventTime - from.EventTime);
					var vx = (e.RawX - from.RawX) * 1000f / ms;
					var vy = (e.RawY - from.RawY) * 1000f / ms;
					if (Math.Abs(vx) > MinFlingVelocity || Math.Abs(vy) > MinFlingVelocity)
					{
						return _listener.OnFling(down, e, vx, vy);
					}
					return false;
				case MotionEventActions.Cancel:
					_down = null;
					return false;
			}
			return false;
		}
	}
}
