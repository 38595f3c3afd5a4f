/*
 * Diff record for one property, stored in DiffInfo.Properties by property name.
 */
namespace System.Activities.Presentation.Common.Diff;

public sealed class ActivityPropertyDiffInfo : DiffInfo
{
}
