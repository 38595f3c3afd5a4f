/*
 * Shows whether one property of a model item was added, deleted or modified in the current diff.
 * Setting ModelItem or PropertyName schedules a recalculation on the dispatcher at Loaded
 * priority. The queued work reads both inputs when it runs, asks the context's
 * IDiffDataProviderService for the item's diff, and writes the result to the read-only DiffState
 * property.
 */
using System.Activities.Presentation.Common.Diff;
using System.Activities.Presentation.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace System.Activities.Presentation.View;

/// <summary>
/// Represents a diff indicator to surface the option for diffing properties.
/// </summary>
public partial class DiffIndicator : UserControl
{
    /// <summary>
    /// The last queued recalculation; while it is still pending, further input changes queue
    /// nothing.
    /// </summary>
    private DispatcherOperation _resolveOperation;

    /// <summary>
    /// Initializes a new instance of the <see cref="DiffIndicator"/> class.
    /// </summary>
    public DiffIndicator()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Gets or sets an object with diffing capabilities.
    /// </summary>
    public ModelItem ModelItem
    {
        get => (ModelItem)GetValue(ModelItemProperty);
        set => SetValue(ModelItemProperty, value);
    }

    /// <summary>
    /// Gets or sets the property name for which the difference should be computed.
    /// </summary>
    public string PropertyName
    {
        get => (string)GetValue(PropertyNameProperty);
        set => SetValue(PropertyNameProperty, value);
    }

    internal DiffState DiffState
    {
        get => (DiffState)GetValue(DiffStateProperty);
        private set => SetValue(DiffStatePropertyKey, value);
    }

    private static void OnLookupInputChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        DiffIndicator indicator = (DiffIndicator)d;
        indicator.ResolveDiffState();
    }

    private void ResolveDiffState()
    {
        // Skipping is enough because the pending operation reads ModelItem and PropertyName when
        // it runs, so it sees the newest values. Setting both inputs in a row therefore costs one
        // lookup.
        if (_resolveOperation.IsPending())
        {
            return;
        }

        _resolveOperation = Dispatcher.BeginInvoke(new Func<DiffState>(() => DiffState = GetDiffState()), DispatcherPriority.Loaded);
    }

    private DiffState GetDiffState()
    {
        if (ModelItem is null || string.IsNullOrEmpty(PropertyName))
        {
            return DiffState.None;
        }

        IDiffDataProviderService diffDataProvider = ModelItem.GetEditingContext().Services.GetService<IDiffDataProviderService>();
        DiffInfo diff = diffDataProvider?.GetDiffInfo(ModelItem);
        ActivityPropertyDiffInfo propertyDiff = diff?.GetPropertyDiff(PropertyName);

        // A null entry here covers a missing provider service, no diff for the item, or no entry
        // for the property; all of them show nothing.
        if (propertyDiff is null || propertyDiff.IsUnchanged)
        {
            return DiffState.None;
        }

        if (propertyDiff.IsDeleted)
        {
            // A deleted property is flagged only when the item itself survives. On a deleted item
            // it falls through, so it may still show as Modified or None.
            if (diff?.IsDeleted != true)
            {
                return DiffState.Deleted;
            }
        }

        if (propertyDiff.IsNew)
        {
            // Likewise, a new property on a new item is not marked Added.
            if (diff?.IsNew != true)
            {
                return DiffState.Added;
            }
        }

        if (propertyDiff.IsModified)
        {
            return DiffState.Modified;
        }

        return DiffState.None;
    }

    public static readonly DependencyProperty ModelItemProperty = DependencyProperty.Register(
        nameof(ModelItem),
        typeof(ModelItem),
        typeof(DiffIndicator),
        new PropertyMetadata(null, OnLookupInputChanged));

    public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register(
        nameof(PropertyName),
        typeof(string),
        typeof(DiffIndicator),
        new PropertyMetadata(null, OnLookupInputChanged));

    private static readonly DependencyPropertyKey DiffStatePropertyKey = DependencyProperty.RegisterReadOnly(
        nameof(DiffState),
        typeof(DiffState),
        typeof(DiffIndicator),
        new PropertyMetadata(DiffState.None));

    internal static readonly DependencyProperty DiffStateProperty = DiffStatePropertyKey.DependencyProperty;
}
