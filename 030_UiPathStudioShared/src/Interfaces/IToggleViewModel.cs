/*
 * A single log filter toggle: its tag, tooltip, resource keys, display order and Show state, plus
 * a filter predicate over log entries. Count is a cached number that changes only when UpdateCount
 * is called, so it must be called again after the entries or the predicate change. IsValid tests
 * one entry on demand.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface IToggleViewModel
    {
        event EventHandler ShowChanged;
        string Tag { get; }
        string ToolTip { get; }
        string GeometryKey { get; }
        /// <summary>
        /// Resource keys for the toggle's geometry and brush.
        /// </summary>
        string BrushKey { get; }
        int VisualOrderIndex { get; }
        bool Show { get; set; }
        /// <summary>
        /// The number of entries taking this predicate into account is available through the Count property
        /// Count is updated when UpdateCount is called
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Sets the filter predicate for this toggle
        /// </summary>
        Func<ILogEntryViewModel, bool> FilterPredicate { set; }
        /// <summary>
        /// Updates the Count property
        /// </summary>
        void UpdateCount(IEnumerable<ILogEntryViewModel> logEntryModels);
        /// <summary>
        /// Checks if the given logEntryModel validates this Predicate
        /// </summary>
        bool IsValid(ILogEntryViewModel logEntryViewModel);
    }
}
