using System;
using System.Collections.Generic;
using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.Contracts.Toggle
{
    /// <summary>
    /// Represents a single toggle.
    /// </summary>
    public interface IToggleViewModel
    {
        event EventHandler IsCheckedChanged;

        /// <summary>
        /// Gets the unique toggle identifier. It is also used to identify the log message type.
        /// </summary>
        string Tag { get; }

        /// <summary>
        /// Gets the tooltip to be displayed.
        /// </summary>
        string ToolTip { get; }

        /// <summary>
        /// Gets the geometry key for the toggle image.
        /// </summary>
        string GeometryKey { get; }

        /// <summary>
        /// Gets the brush key for the toggle image.
        /// </summary>
        string BrushKey { get; }

        /// <summary>
        /// Gets the visual order index.
        /// &gt;= 0 sorted by instance
        /// &lt; 0 sorteded by instance but displayed after indexed toggles
        /// </summary>
        int VisualOrderIndex { get; }

        /// <summary>
        /// Gets or sets value whether the toogle is checked.
        /// </summary>
        bool IsChecked { get; set; }

        /// <summary>
        /// Sets the filter/search predicate for the toggle
        /// </summary>
        Func<ILogEntryViewModel, bool> FilterPredicate { set; }

        /// <summary>
        /// Gets the number of log entries this toggle has.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Updates the Count property.
        /// </summary>
        void UpdateCount(IEnumerable<ILogEntryViewModel> logEntryModels);

        /// <summary>
        /// Updates the Count property.
        /// </summary>
        void UpdateCount(IEnumerable<LogEventArgs> logEntryModels);

        /// <summary>
        /// Checks whether log message should be included/visible.
        /// </summary>
        bool IsValid(ILogEntryViewModel logEntryViewModel);

        bool IsValid(LogEventArgs logEventArgs);
    }
}
