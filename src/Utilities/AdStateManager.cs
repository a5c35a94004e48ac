using System;
using System.Collections.Generic;
using Android.Views;

namespace RokuRemote.Utilities
{
    /// <summary>
    /// Tells whether the free version is in use (IsShown) and shows or hides every ad holder
    /// view handed to it accordingly.
    /// </summary>
    class AdStateManager
    {
        /// <summary>
        /// Holders are kept weakly so closed screens are not held on to.
        /// </summary>
        private static readonly List<WeakReference<View>> _adHolders = new List<WeakReference<View>>();

        /// <summary>
        /// True, the free version, until billing reports an active subscription.
        /// </summary>
        public static bool IsShown { get; private set; } = true;

        /// <summary>
        /// A null holder only makes sure the state is known; a view is shown or hidden now and on
        /// every later change.
        /// </summary>
        public AdStateManager(View adHolder)
        {
            if (adHolder == null)
            {
                return;
            }
            lock (_adHolders)
            {
                _adHolders.Add(new WeakReference<View>(adHolder));
            }
            ApplyVisibility(adHolder);
        }

        public static void HideAll()
        {
            IsShown = false;
            UpdateHolders();
        }

        /// <summary>
        /// Asks billing again in the background, then updates IsShown and the holders.
        /// </summary>
        public static void BuildAll()
        {
            new SubManager().GetSubscriptionStatusAsync().ContinueWith(t =>
            {
                if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                {
                    IsShown = t.Result != SubscriptionStatus.Active;
                }
                UpdateHolders();
            });
        }

        private static void UpdateHolders()
        {
            lock (_adHolders)
            {
                _adHolders.RemoveAll(r => !r.TryGetTarget(out _));
                foreach (var reference in _adHolders)
                {
                    if (reference.TryGetTarget(out var view))
                    {
                        ApplyVisibility(view);
                    }
                }
            }
        }

        /// <summary>
        /// Posted to the view, since billing answers on a background thread.
        /// </summary>
        private static void ApplyVisibility(View view)
        {
            view.Post(() =>
            {
                view.Visibility = IsShown ? ViewStates.Visible : ViewStates.Gone;
            });
        }
    }
}
