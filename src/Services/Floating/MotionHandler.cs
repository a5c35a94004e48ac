/*
 * Handles dragging, tapping, long-pressing and dismissing a floating overlay widget owned by
 * FloatingWidgetService. Touch events on the collapsed view go to OnTouch. On press it records the
 * start time and schedules the long-press Run on the service handler. While dragging it moves the
 * overlay through the WindowManager. On release it stops the service if the widget was dropped on
 * the remove target, opens the expanded view for a quick tap, or snaps the widget to a screen edge
 * and saves its position. SzWindow is a static screen-size point, created empty here and returned
 * by GetSzWindow, that the edge math and bounce animators read; IsLeft and isExpanded carry the
 * docked side and open state between gestures.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using RokuRemote.Utilities;
using System;
using System.Threading.Tasks;

using Console = System.Console;
using Math = Java.Lang.Math;
using Object = Java.Lang.Object;
using Thread = Java.Lang.Thread;

namespace RokuRemote.Services.Floating
{
    /// <summary>
    /// Acts as the touch listener for the collapsed view and, through IRunnable, as the delayed
    /// long-press task: passing this to PostDelayed makes Run fire once the press has been held for
    /// LONG_CLICK_DELAY.
    /// </summary>
    internal class MotionHandler : Object, View.IOnTouchListener, Java.Lang.IRunnable
    {
        private readonly FloatingWidgetService _widget;
        /// <summary>
        /// Press and release times in milliseconds, derived from DateTime ticks; a release under
        /// 300 ms after the press counts toward a tap.
        /// </summary>
        private long time_start;
        private long time_end;
        /// <summary>
        /// Static, so it is shared by every instance; Finish clears whatever is queued on it.
        /// </summary>
        private static Handler handler_longClick;
        private readonly Java.Lang.Runnable runnable_longClick;
        private bool isLongClick;
        /// <summary>
        /// Base size of the remove image, captured on each Down so it can be enlarged by 1.5 over
        /// the target and restored afterwards.
        /// </summary>
        private int remove_img_width;
        private int remove_img_height;
        public static Point SzWindow { get; private set; }
        /// <summary>
        /// Raw finger position at Down; a drag destination is the overlay's position at Down (the
        /// margins below) plus the finger's offset from this point.
        /// </summary>
        private int x_init_cord;
        private int y_init_cord;
        private int x_init_margin;
        private int y_init_margin;
        /// <summary>
        /// Set on any Move and cleared on Up; while true, OnFloatingWidgetClick will not expand the
        /// widget.
        /// </summary>
        private bool isMoving;
        public bool IsLeft { get; private set; } = true;
        /// <summary>
        /// True while the finger is inside the remove zone; releasing with it set stops the
        /// service.
        /// </summary>
        private bool inBounded;
        /// <summary>
        /// Picks which Move branch runs and whether Up snaps the widget to an edge.
        /// </summary>
        private bool isExpanded;
        private const int LONG_CLICK_DELAY = 600;

        public MotionHandler(FloatingWidgetService widget)
        {
            _widget = widget;
            SzWindow = new Point();

            // Only the collapsed view gets this listener, so gestures start from the collapsed
            // layout.
            var collapsedView = _widget.FloatingView.FindViewById<RelativeLayout>(Resource.Id.collapsed_view);
            collapsedView.SetOnTouchListener(this);

            handler_longClick = new Handler();
            runnable_longClick = new Java.Lang.Runnable(Run);
        }

        public void Finish()
        {
            if (handler_longClick != null)
            {
                // A null token removes every pending callback and message on this handler.
                handler_longClick.RemoveCallbacksAndMessages(null);
            }
        }

        /// <summary>
        /// Runs after LONG_CLICK_DELAY unless Up removed it first; marks the gesture as a long
        /// press, shows the remove target and places it at the bottom centre.
        /// </summary>
        public void Run()
        {
            isLongClick = true;
            _widget.RemoveWidgetView.Visibility = ViewStates.Visible;
            OnFloatingWidgetLongClick();
        }

        public bool OnTouch(View v, MotionEvent motion)
        {
            try
            {
                // This object is changed in place and passed back to UpdateViewLayout to move the
                // overlay.
                var layoutParams = (WindowManagerLayoutParams)_widget.FloatingView.LayoutParameters;
                // Raw coordinates are screen-absolute, so finger deltas stay valid while the
                // overlay under the finger moves.
                var x_cord = (int)motion.RawX;
                var y_cord = (int)motion.RawY;
                int x_cord_Destination;
                int y_cord_Destination;

                switch (motion.Action)
                {
                    case MotionEventActions.Down:
                        _widget.PerformHapticFeedback(v);
                        time_start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                        // Up removes this callback, so Run fires only if the finger stays down for
                        // 600 ms.
                        _widget._Handler.PostDelayed(this, LONG_CLICK_DELAY);
                        remove_img_width = _widget.RemoveImageView.LayoutParameters.Width;
                        remove_img_height = _widget.RemoveImageView.LayoutParameters.Height;
                        x_init_cord = x_cord;
                        y_init_cord = y_cord;
                        x_init_margin = layoutParams.X;
                        y_init_margin = layoutParams.Y;
                        return true;
                    case MotionEventActions.Up:
                        // Copied before the flag is cleared because the snap decision below still
                        // needs it.
                        bool isLongClickCopy = isLongClick;
                        isLongClick = false;
                        isMoving = false;
                        _widget.RemoveWidgetView.Visibility = ViewStates.Gone;
                        _widget.RemoveImageView.LayoutParameters.Height = remove_img_height;
                        _widget.RemoveImageView.LayoutParameters.Width = remove_img_width;
                        _widget._Handler.RemoveCallbacks(this);

                        // Dropped on the remove target: the remote is cleared and the service
                        // stops instead of snapping.
                        if (inBounded)
                        {
                            _widget.NullRemote();
                            _widget.StopSelf();
                            inBounded = false;
                            return false;
                        }

                        int diffX = x_cord - x_init_cord;
                        int diffY = y_cord - y_init_cord;

                        // Tap rule: both axes moved under 10 px and the release came within 300
                        // ms. Example: Down at (100,200) and Up at (105,195) after 250 ms opens
                        // the widget; the same movement after 350 ms does not, and the code goes
                        // on to snap.
                        if (Math.Abs(diffX) < 10 && Math.Abs(diffY) < 10)
                        {
                            time_end = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                            if ((time_end - time_start) < 300)
                            {
                                OnFloatingWidgetClick();
                            }
                        }

                        // Only Y is clamped here; X is decided by the edge snap. Example:
                        // SzWindow.Y 2000, view height 150, bar 63 gives a maximum of 1787, so
                        // 1900 becomes 1787 and -20 becomes 0.
                        y_cord_Destination = y_init_margin + diffY;

                        int barHeight = GetStatusBarHeight();
                        if (y_cord_Destination < 0)
                        {
                            y_cord_Destination = 0;
                        }
                        else if (y_cord_Destination + (_widget.FloatingView.Height + barHeight) > SzWindow.Y)
                        {
                            y_cord_Destination = SzWindow.Y - (_widget.FloatingView.Height + barHeight);
                        }

                        // Snaps when collapsed, or when expanded only if this gesture was a long
                        // press; an ordinary release on the expanded view leaves it where it is.
                        if (!isExpanded)
                        {
                            layoutParams.Y = y_cord_Destination;
                            ResetPosition(x_cord);
                        }
                        else if (isLongClickCopy)
                        {
                            layoutParams.Y = y_cord_Destination;
                            ResetPosition(x_cord);
                        }

                        // Persists the overlay's current layout X/Y and resets DaysSinceUsed, then
                        // saves all settings through the service context.
                        RokuRemote.Utilities.Settings.PreviousX = ((WindowManagerLayoutParams)_widget.FloatingView.LayoutParameters).X;
                        RokuRemote.Utilities.Settings.PreviousY = ((WindowManagerLayoutParams)_widget.FloatingView.LayoutParameters).Y;
                        RokuRemote.Utilities.Settings.DaysSinceUsed = 0;
                        RokuRemote.Utilities.Settings.SaveAllSettings(_widget);
                        inBounded = false;
                        return true;
                    case MotionEventActions.Move:
                        isMoving = true;
                        int x_diff_move = x_cord - x_init_cord;
                        int y_diff_move = y_cord - y_init_cord;

                        x_cord_Destination = x_init_margin + x_diff_move;
                        y_cord_Destination = y_init_margin + y_diff_move;

                        if (!isExpanded)
                        {
                            // Remove zone: within 1.5 image widths of the horizontal centre and
                            // within 1.5 image heights of the bottom. Example: screen 1080x2000
                            // with a 100x100 image gives x 390 to 690 and y from 1850 down.
                            int removeStartX = (SzWindow.X / 2 - (int)(remove_img_width * 1.5));
                            int removeEndX = (SzWindow.X / 2 + (int)(remove_img_width * 1.5));
                            int removeStartY = (SzWindow.Y - (int)(remove_img_height * 1.5));

                            if (x_cord >= removeStartX && x_cord <= removeEndX && y_cord >= removeStartY)
                            {
                                inBounded = true;
                                int x_cord_remove = (int)((SzWindow.X - (remove_img_height * 1.5)) / 2);
                                int y_cord_remove = (int)(SzWindow.Y - ((remove_img_width * 1.5) + GetStatusBarHeight()));

                                // The height still equals the base size only on the first Move
                                // inside the zone, so the target is enlarged and repositioned
                                // once, not on every event.
                                if (_widget.RemoveImageView.LayoutParameters.Height == remove_img_height)
                                {
                                    _widget.RemoveImageView.LayoutParameters.Height = (int)(remove_img_height * 1.5);
                                    _widget.RemoveImageView.LayoutParameters.Width = (int)(remove_img_width * 1.5);
                                    var param_remove = (WindowManagerLayoutParams)_widget.RemoveWidgetView.LayoutParameters;
                                    param_remove.X = x_cord_remove;
                                    param_remove.Y = y_cord_remove;
                                    _widget.WindowManager.UpdateViewLayout(_widget.RemoveWidgetView, param_remove);
                                }

                                // Adds half the size difference so the floating view sits centred
                                // over the remove view.
                                layoutParams.X = x_cord_remove + Math.Abs(_widget.RemoveWidgetView.Width - _widget.FloatingView.Width) / 2;
                                layoutParams.Y = y_cord_remove + Math.Abs(_widget.RemoveWidgetView.Height - _widget.FloatingView.Height) / 2;

                                _widget.WindowManager.UpdateViewLayout(_widget.FloatingView, layoutParams);

                                // Leaving the switch here skips the follow-the-finger update
                                // below, so the widget stays on the target while the finger is in
                                // the zone.
                                break;
                            }
                            else
                            {
                                // Outside the zone the remove image goes back to its base size.
                                inBounded = false;
                                _widget.RemoveImageView.LayoutParameters.Height = remove_img_height;
                                _widget.RemoveImageView.LayoutParameters.Width = remove_img_width;
                                OnFloatingWidgetClick();
                            }


                            // Normal collapsed drag: the overlay follows the finger from its
                            // position at Down.
                            layoutParams.X = x_cord_Destination;
                            layoutParams.Y = y_cord_Destination;

                            _widget.WindowManager.UpdateViewLayout(_widget.FloatingView, layoutParams);
                        }
                        else
                        {
                            // When expanded, only a drag that began as a long press moves the
                            // widget; other Moves do nothing.
                            if (isLongClick)
                            {
                                int removeStartX = (SzWindow.X / 2 - (int)(remove_img_width * 1.5));
                                int removeEndX = (SzWindow.X / 2 + (int)(remove_img_width * 1.5));
                                int removeStartY = (SzWindow.Y - (int)(remove_img_height * 1.5));

                                if (x_cord >= removeStartX && x_cord <= removeEndX && y_cord >= removeStartY)
                                {
                                    inBounded = true;
                                    int x_cord_remove = (int)((SzWindow.X - (remove_img_height * 1.5)) / 2);
                                    int y_cord_remove = (int)(SzWindow.Y - ((remove_img_width * 1.5) + GetStatusBarHeight()));

                                    if (_widget.RemoveImageView.LayoutParameters.Height == remove_img_height)
                                    {
                                        _widget.RemoveImageView.LayoutParameters.Height = (int)(remove_img_height * 1.5);
                                        _widget.RemoveImageView.LayoutParameters.Width = (int)(remove_img_width * 1.5);
                                        var param_remove = (WindowManagerLayoutParams)_widget.RemoveWidgetView.LayoutParameters;
                                        param_remove.X = x_cord_remove;
                                        param_remove.Y = y_cord_remove;
                                        _widget.WindowManager.UpdateViewLayout(_widget.RemoveWidgetView, param_remove);
                                    }

                                    layoutParams.X = x_cord_remove + Math.Abs(_widget.RemoveWidgetView.Width - _widget.FloatingView.Width) / 2;
                                    layoutParams.Y = y_cord_remove + Math.Abs(_widget.RemoveWidgetView.Height - _widget.FloatingView.Height) / 2;

                                    _widget.WindowManager.UpdateViewLayout(_widget.FloatingView, layoutParams);

                                    break;
                                }
                                else
                                {
                                    inBounded = false;
                                    _widget.RemoveImageView.LayoutParameters.Height = remove_img_height;
                                    _widget.RemoveImageView.LayoutParameters.Width = remove_img_width;
                                    OnFloatingWidgetClick();

                                    // Only Y follows the finger here, so the expanded widget stays
                                    // docked to its side.
                                    layoutParams.Y = y_cord_Destination;

                                    _widget.WindowManager.UpdateViewLayout(_widget.FloatingView, layoutParams);
                                    return true;
                                }
                            }
                        }
                        break;
                }
                // Reached by Move paths that end with break, which report the event as not
                // consumed.
                return false;
            }
            catch (ObjectDisposedException e)
            {
                Console.WriteLine("MRR: " + e.StackTrace);
            }

            return false;
        }

        /* Reset position of Floating Widget view on dragging */
        public void ResetPosition(int x_cord_now)
        {
            // Side choice: if the widget is narrower than 75% of the screen, the release X picks
            // the side (with a 1080 px screen, x 600 > 540 means right); a wider view keeps the
            // previous IsLeft.
            var image = _widget.FloatingView.FindViewById<ImageView>(Resource.Id.collapsed_iv);

            if (_widget.FloatingView.Width < SzWindow.X * 0.75)
            {
                if (x_cord_now <= SzWindow.X / 2)
                {
                    IsLeft = true;
                    SetArrowImage(image, 90);
                }
                else
                {
                    IsLeft = false;
                    SetArrowImage(image, -90);
                }
            }
            else
            {
                if (IsLeft)
                {
                    SetArrowImage(image, 90);
                }
                else
                {
                    SetArrowImage(image, -90);
                }
            }

            // The remote buttons are rearranged for the chosen side before the slide animation
            // starts.
            _widget.RemoteButtonHandler.ChangeViewElements(IsLeft);

            if (IsLeft)
            {
                MoveToLeft(x_cord_now);
            }
            else
            {
                MoveToRight(x_cord_now);
            }
        }

        /// <summary>
        /// Picks the side from the saved PreviousX instead of a touch, updating the arrow and
        /// buttons without moving the view.
        /// </summary>
        public void SetIsLeft()
        {
            var image = _widget.FloatingView.FindViewById<ImageView>(Resource.Id.collapsed_iv);

            if (Settings.PreviousX <= SzWindow.X / 2)
            {
                IsLeft = true;
                SetArrowImage(image, 90);
            }
            else
            {
                IsLeft = false;
                SetArrowImage(image, -90);
            }

            _widget.RemoteButtonHandler.ChangeViewElements(IsLeft);
        }

        /// <summary>
        /// Only 90 and -90 are recognised; any other value leaves the image unchanged.
        /// </summary>
        void SetArrowImage(ImageView view, int degrees)
        {
            if (degrees == 90)
            {
                view.SetImageResource(Resource.Drawable.ic_left_24px);
            }
            else if (degrees == -90)
            {
                view.SetImageResource(Resource.Drawable.ic_right_24px);
            }
        }

        /* Animator to move the Floating Widget view to left on dragging */
        void MoveToLeft(int current_x_cord)
        {
            // Each call starts a new BounceTimerLeft from the release X, giving it the overlay,
            // the WindowManager and the shared SzWindow so it can move the view.
            var moveLeft = new BounceTimerLeft(500, 5, _widget.FloatingView, current_x_cord, _widget.WindowManager, SzWindow);
            moveLeft.Start();
        }

        /* Animator to move the Floating Widget view to right on dragging */
        public void MoveToRight(int current_x_cord)
        {
            var moveRight = new BounceTimerRight(500, 5, _widget.FloatingView, current_x_cord, _widget.WindowManager, SzWindow);
            moveRight.Start();
        }

        /// <summary>
        /// Creates the shared point if it is null and returns that same instance, so callers that
        /// fill it update what every handler reads.
        /// </summary>
        public Point GetSzWindow()
        {
            Point point = SzWindow;
            if (point == null)
            {
                point = new Point();
                SzWindow = point;
            }
            return point;
        }

        /// <summary>
        /// Uses the screen edge (0 or SzWindow.X) as the X so ResetPosition keeps the current side;
        /// disposed views are ignored.
        /// </summary>
        public void ResetPositionAfterCollapse()
        {
            try
            {
                if (IsLeft)
                {
                    ResetPosition(0);
                }
                else
                {
                    ResetPosition(SzWindow.X);
                }
            }
            catch (ObjectDisposedException) { }
        }

        /* Returns height of status bar of device */
        int GetStatusBarHeight()
        {
            // A fixed 25 dp estimate scaled by density and rounded up (density 2.5 gives 63), not
            // a height read from the system.
            return (int)Math.Ceil((25f * _widget.ApplicationContext.Resources.DisplayMetrics.Density));
        }

        bool IsViewCollapsed()
        {
            // A missing floating view counts as collapsed.
            return _widget.FloatingView == null || _widget.FloatingView.FindViewById(Resource.Id.layoutCollapsed).Visibility == ViewStates.Visible;
        }

        /* Handles click on Floating Widget's View */
        void OnFloatingWidgetClick()
        {
            // Expands only from the collapsed state and only when no Move has happened in this
            // gesture; setting isExpanded sends later gestures through the expanded branches.
            if (IsViewCollapsed() == true)
            {
                if (!isMoving)
                {
                    _widget.CollapsedView.Visibility = ViewStates.Gone;
                    SlideOpen(_widget.ExpandedView);

                    if (Settings.AutoCloseWidget)
                    {
                        _widget.SetFloatingLayoutParams(true);
                    }

                    isExpanded = true;
                }
            }
        }

        /* Handles long click on Floating Widget's View */
        void OnFloatingWidgetLongClick()
        {
            var param_remove = (WindowManagerLayoutParams)_widget.RemoveWidgetView.LayoutParameters;
            // Centres the remove view horizontally and places it its own height plus the bar
            // height above the bottom. Example: width 1080, view 200x200, bar 63 gives X 440 and Y
            // 2000-263 = 1737.
            int x_cord = (SzWindow.X - _widget.RemoveWidgetView.Width) / 2;
            int y_cord = SzWindow.Y - (_widget.RemoveWidgetView.Height + GetStatusBarHeight());

            param_remove.X = x_cord;
            param_remove.Y = y_cord;

            _widget.WindowManager.UpdateViewLayout(_widget.RemoveWidgetView, param_remove);
        }

        /// <summary>
        /// Lets the service reset the open state from outside, for example after closing the
        /// expanded view.
        /// </summary>
        public void SetIsExpanded(bool b)
        {
            isExpanded = b;
        }

        /* Slider animations */
        public void SlideOpen(View v)
        {
            // Made visible first so it has a size before sliding in from off-screen left (-width)
            // or from the right edge (SzWindow.X) to its place over 500 ms; FillAfter keeps the
            // final frame.
            v.Visibility = ViewStates.Visible;

            var fromX = IsLeft == true ? 0 - v.Width : SzWindow.X;
            var toX = IsLeft == true ? 0 : 0;
            var slide = new TranslateAnimation(fromX, toX, 0, 0)
            {
                Duration = 500,
                FillAfter = true
            };
            v.StartAnimation(slide);
        }

        /// <summary>
        /// Finishes a close animation: repositions the widget, hides the expanded view, and shortly
        /// afterwards shows the collapsed view again.
        /// </summary>
        private class SlideCloseListener : Object, Animation.IAnimationListener, Java.Lang.IRunnable
        {
            private readonly View _view;
            private readonly View _collapsed;
            private readonly MotionHandler _motionHandler;
            /// <summary>
            /// Created with no looper argument, so it posts to the looper of the thread that
            /// constructs the listener.
            /// </summary>
            private readonly Handler _handler = new Handler();

            public SlideCloseListener(View v, View collapsed, MotionHandler motionHandler)
            {
                _view = v;
                _collapsed = collapsed;
                _motionHandler = motionHandler;
            }

            public void OnAnimationEnd(Animation animation)
            {
                // Order matters: the widget snaps back to its side and the expanded view hides
                // before the collapsed view reappears.
                _motionHandler.ResetPositionAfterCollapse();
                _view.Visibility = ViewStates.Gone;

                // The 100 ms wait happens on a pool thread, and the view changes are posted back
                // through the handler rather than made from that thread.
                Task.Run(() =>
                {
                    Thread.Sleep(100);
                    RunOnUiThread();
                });
            }

            public void OnAnimationRepeat(Animation animation) { }

            public void OnAnimationStart(Animation animation) { }

            private void RunOnUiThread()
            {
                _handler.Post(this);
            }

            public void Run()
            {
                _collapsed.Visibility = ViewStates.Visible;
                // Clears the animation whose FillAfter was still holding the off-screen transform.
                _view.ClearAnimation();
            }
        }

        public void SlideClose(View v, View collapsed)
        {
            int fromX = IsLeft == true ? 0 : 0;
            // Slides toward its docked side: off-screen left by its own width, or out past the
            // right edge at SzWindow.X.
            int toX = IsLeft == true ? 0 - v.Width : SzWindow.X;
            var slide = new TranslateAnimation(fromX, toX, 0, 0)
            {
                Duration = 500,
                FillAfter = true
            };
            slide.SetAnimationListener(new SlideCloseListener(v, collapsed, this));

            v.StartAnimation(slide);
        }
    }
}
