/*
 * Turns touches on the swipe pad into key presses on FloatingWidgetService: flings become Up,
 * Down, Left or Right, and a plain click becomes Select. OnTouch passes every event to a
 * GestureDetector, whose nested listener classifies each fling and calls back into the outer
 * class.
 */
using Android.Views;

namespace RokuRemote.Services.Floating
{
    class SwipePadGestureListener : Java.Lang.Object, View.IOnTouchListener, View.IOnClickListener
    {
        /// <summary>
        /// Built once with the widget as its context; every touch on the pad goes through it.
        /// </summary>
        private GestureDetector gestureDetector;
        private FloatingWidgetService _widget;
        public SwipePadGestureListener(FloatingWidgetService widget)
        {
            gestureDetector = new GestureDetector(widget, new GestureListener(this));
            _widget = widget;
        }
        public void OnSwipeUp()
        {
            _widget.PressButton(RemoteButton.Up);
        }

        public void OnSwipeRight()
        {
            _widget.PressButton(RemoteButton.Right);
        }

        public void OnSwipeLeft()
        {
            _widget.PressButton(RemoteButton.Left);
        }

        public void OnSwipeDown()
        {
            _widget.PressButton(RemoteButton.Down);
        }

        /// <summary>
        /// The detector's return value tells Android whether the touch was consumed.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            return gestureDetector.OnTouchEvent(e);
        }

        public void OnClick(View v)
        {
            _widget.PressButton(RemoteButton.Select);
        }

        private class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            /// <summary>
            /// Both limits are compared with MotionEvent values: pixels of travel, and pixels per
            /// second of fling speed.
            /// </summary>
            private static readonly int SWIPE_THRESHOLD = 100;
            private static readonly int SWIPE_VELOCITY_THRESHOLD = 100;
            private SwipePadGestureListener listener;
            public GestureListener(SwipePadGestureListener l)
            {
                listener = l;
            }
            /// <summary>
            /// The axis with more travel wins, and a tie goes to the vertical branch. Example: from
            /// (100, 200) to (260, 230), diffX is 160 and diffY is 30, so with velocityX 500 it is
            /// a right swipe. If diffX were 80 it would return false, since both travel and speed
            /// must exceed 100.
            /// </summary>
            public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                bool result = false;
                try
                {
                    // A positive diffY means the finger moved down, since screen y grows downward.
                    float diffY = e2.GetY() - e1.GetY();
                    float diffX = e2.GetX() - e1.GetX();
                    if (System.Math.Abs(diffX) > System.Math.Abs(diffY))
                    {
                        if (System.Math.Abs(diffX) > SWIPE_THRESHOLD && System.Math.Abs(velocityX) > SWIPE_VELOCITY_THRESHOLD)
                        {
                            if (diffX > 0)
                            {
                                listener.OnSwipeRight();
                            }
                            else
                            {
                                listener.OnSwipeLeft();
                            }
                            result = true;
                        }
                    }
                    else if (System.Math.Abs(diffY) > SWIPE_THRESHOLD && System.Math.Abs(velocityY) > SWIPE_VELOCITY_THRESHOLD)
                    {
                        if (diffY > 0)
                        {
                            listener.OnSwipeDown();
                        }
                        else
                        {
                            listener.OnSwipeUp();
                        }
                        result = true;
                    }
                }
                catch (System.Exception) { }
                // Exceptions raised while classifying or pressing are caught above, and in that
                // case the fling is reported as not handled.
                return result;
            }
        }

    }
}
