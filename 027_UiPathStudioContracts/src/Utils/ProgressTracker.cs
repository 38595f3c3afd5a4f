/*
 * Counts finished items from possibly concurrent callers and reports a percentage to an optional
 * callback. The counter changes atomically. The percentage uses integer division before conversion
 * to double, so 2 of 3 items reports 66. A totalItems of zero makes every report throw
 * DivideByZeroException.
 */
using System.Threading;

namespace UiPath.Studio.Contracts.Utils
{
    public sealed class ProgressTracker
    {
        private readonly ProgressChangedDelegate _currentProgress;
        private int _doneItems;
        private readonly int _totalItems;

        public ProgressTracker(ProgressChangedDelegate currentProgress, int totalItems)
        {
            _currentProgress = currentProgress;
            _totalItems = totalItems;
        }

        public void IncrementDoneItems()
        {
            var val = Interlocked.Increment(ref _doneItems);
            _currentProgress?.Invoke((double)(val * 100 / _totalItems), null);
        }

        public void IncrementDoneItems(int cnt)
        {
            var val = Interlocked.Add(ref _doneItems, cnt);
            _currentProgress?.Invoke((double)(val * 100 / _totalItems), null);
        }

        public void SetDoneItems(int cnt)
        {
            Interlocked.Exchange(ref _doneItems, cnt);
            // Reports cnt itself, the value just stored, rather than re-reading the counter.
            _currentProgress?.Invoke((double)(cnt * 100 / _totalItems), null);
        }
    }
}
