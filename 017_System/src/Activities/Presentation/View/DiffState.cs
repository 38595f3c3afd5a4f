/*
 * Diff outcomes a DiffIndicator can display for one property.
 */
namespace System.Activities.Presentation.View;

internal enum DiffState
{
    None,
    Added,
    Modified,
    Deleted,
}
