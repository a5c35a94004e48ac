using System;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace RokuRemote.Services.Floating
{
    /// <summary>
    /// Snaps the floating view from the X it was dropped at to a screen edge, overshooting a
    /// little and settling, over the timer's duration.
    /// </summary>
    abstract class BounceTimer : CountDownTimer
    {
        private readonly long _duration;
        private readonly View _view;
        private readonly int _startX;
        private readonly IWindowManager _windowManager;
        protected readonly Point SzWindow;

        protected BounceTimer(long millisInFuture, long countDownInterval, View view, int startX, IWindowManager windowManager, Point szWindow)
            : base(millisInFuture, countDownInterval)
        {
            _duration = millisInFuture;
            _view = view;
            _startX = startX;
            _windowManager = windowManager;
            SzWindow = szWindow;
        }

        /// <summary>
        /// The X of the edge the view settles at.
        /// </summary>
        protected abstract int TargetX(View view);

        public override void OnTick(long millisUntilFinished)
        {
            // A damped swing around the edge: e.g. halfway through, the view is within about 8%
            // of its starting distance.
            double t = 1 - (double)millisUntilFinished / _duration;
            var target = TargetX(_view);
            MoveTo((int)(target + (_startX - target) * Math.Exp(-5 * t) * Math.Cos(3 * Math.PI * t)));
        }

        public override void OnFinish()
        {
            MoveTo(TargetX(_view));
        }

        private void MoveTo(int x)
        {
            var layoutParams = (WindowManagerLayoutParams)_view.LayoutParameters;
            layoutParams.X = x;
            _windowManager.UpdateViewLayout(_view, layoutParams);
        }
    }

    class BounceTimerLeft : BounceTimer
    {
        public BounceTimerLeft(long millisInFuture, long countDownInterval, View view, int startX, IWindowManager windowManager, Point szWindow)
            : base(millisInFuture, countDownInterval, view, startX, windowManager, szWindow)
        {
        }

        protected override int TargetX(View view) => 0;
    }

    class BounceTimerRight : BounceTimer
    {
        public BounceTimerRight(long millisInFuture, long countDownInterval, View view, int startX, IWindowManager windowManager, Point szWindow)
            : base(millisInFuture, countDownInterval, view, startX, windowManager, szWindow)
        {
        }

        protected override int TargetX(View view) => SzWindow.X - view.Width;
    }
}
