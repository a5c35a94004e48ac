using System.Threading;

namespace RokuRemote.Services.Floating
{
    /// <summary>
    /// Counts the failures of one feature; once the given number came, IsTriggered tells the
    /// feature to stop trying.
    /// </summary>
    class FeatureFallbackHandler
    {
        private readonly int _failures;
        private int _count;

        public FeatureFallbackHandler(int failures)
        {
            _failures = failures;
        }

        /// <summary>
        /// Records one failure; safe from any thread.
        /// </summary>
        public void Trigger()
        {
            Interlocked.Increment(ref _count);
        }

        public bool IsTriggered()
        {
            return Volatile.Read(ref _count) >= _failures;
        }
    }
}
