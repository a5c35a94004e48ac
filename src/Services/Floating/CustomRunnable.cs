using System;
using Android.OS;
using Java.Lang;

namespace RokuRemote.Services.Floating
{
    /// <summary>
    /// A runnable around an Action, for handlers that take an IRunnable.
    /// </summary>
    class CustomRunnable : Java.Lang.Object, IRunnable
    {
        private readonly Action _action;

        public CustomRunnable(Action action)
        {
            _action = action;
        }

        public void Run()
        {
            _action?.Invoke();
        }

        /// <summary>
        /// Returns a runnable that, when run, posts this one on the handler after delayMillis.
        /// </summary>
        public IRunnable WithDelay(long delayMillis, Handler handler)
        {
            return new DelayedRunnable(this, delayMillis, handler);
        }

        private class DelayedRunnable : Java.Lang.Object, IRunnable
        {
            private readonly IRunnable _runnable;
            private readonly long _delayMillis;
            private readonly Handler _handler;

            public DelayedRunnable(IRunnable runnable, long delayMillis, Handler handler)
            {
                _runnable = runnable;
                _delayMillis = delayMillis;
                _handler = handler;
            }

            public void Run()
            {
                _handler.PostDelayed(_runnable, _delayMillis);
            }
        }
    }
}
