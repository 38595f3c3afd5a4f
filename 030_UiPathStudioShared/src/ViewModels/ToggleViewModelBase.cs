/*
 * Base for a log filter toggle. A subclass supplies FilterPredicate, Count holds how many entries
 * match it, and IsValid combines the predicate with the Show switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.ViewModels
{
    public abstract class ToggleViewModelBase : NotifyPropertyChangedImpl
    {
        public const string VerifyActivityResultTag = "VerifyActivityResult";

        public event EventHandler ShowChanged;

        private bool _show = true;

        public bool Show
        {
            get => _show;

            set
            {
                // OnShowChanged runs after every assignment, even when SetIfChanged finds the
                // value unchanged.
                SetIfChanged(value, ref _show);

                OnShowChanged();
            }
        }

        protected virtual void OnShowChanged()
        {
            ShowChanged?.Invoke(this, EventArgs.Empty);
        }

        private int _count;

        public int Count
        {
            get => _count;
            private set => SetIfChanged(value, ref _count);
        }

        public void UpdateCount(IEnumerable<ILogEntryViewModel> logEntryModels)
        {
            // Counts regardless of Show, and a null sequence throws.
            Count = logEntryModels.Count(FilterPredicate);
        }

        public abstract Func<ILogEntryViewModel, bool> FilterPredicate { protected get; set; }

        public bool IsValid(ILogEntryViewModel logEntryViewModel)
        {
            // Example: an entry that matches the predicate is valid only while Show is true. The
            // predicate is still evaluated first.
            return FilterPredicate(logEntryViewModel) && _show;
        }
    }
}
