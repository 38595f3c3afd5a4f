/*
 * Plain settable record of usage dates, survey scheduling, a distinct-day count and profile keys.
 * The nullable dates stay null until set, and the day count starts at zero.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace UiPath.Studio.Contracts;

[SuppressMessage("Minor Code Smell", "S2365:Properties should not make collection or array copies", Justification = "Used for serialization only")]
public sealed class UsageHistory
{
    public DateTime? FirstStudioLaunch { get; set; }

    public DateTime? LastStudioUseDay { get; set; }

    public DateTime? NextNpsDate { get; set; }

    public DateTime? NextCsatDate { get; set; }

    public Version LastSurveyResetVersion { get; set; }

    public int NumberOfDistinctUsageDays { get; set; }

    public string PreviousProfileKey { get; set; }

    public string CurrentProfileKey { get; set; }
}
