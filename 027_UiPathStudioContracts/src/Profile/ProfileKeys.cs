/*
 * Holds the profile key names and maps them to project profiles and job sources. Both conversions
 * fall back to the Development or Studio value for any unrecognised key, including null. The Is...
 * extensions compare the profile's key by ordinal equality and return false for a null profile.
 */
using System;
using System.Collections.Generic;
using UiPath.Models;
using UiPath.Project.ProjectData;

namespace UiPath.Studio.Contracts.Profile;

public static class ProfileKeys
{
    public const string Development = nameof(Development);
    public const string Business = nameof(Business);
    public const string Console = nameof(Console);
    public const string StudioPro = nameof(StudioPro);

    /// <summary>
    /// Keys lists three of the four constants; StudioPro is not included.
    /// </summary>
    public static IReadOnlyCollection<string> Keys { get; } = new List<string>
    {
        Development, Business, Console
    };

    public static ProjectProfile ToProjectProfile(string profileKey)
    {
        // Console and StudioPro both fall through to Development here.
        return profileKey switch
        {
            Development => ProjectProfile.Development,
            Business => ProjectProfile.Business,
            _ => ProjectProfile.Development
        };
    }

    public static string ToJobSource(string profileKey)
    {
        return profileKey switch
        {
            Development => nameof(JobSource.Studio),
            Business => nameof(JobSource.StudioBusiness),
            _ => nameof(JobSource.Studio)
        };
    }

    public static bool IsBusiness(this IProfile profile)
    {
        return profile?.ProfileKey == Business;
    }

    public static bool IsConsole(this IProfile profile)
    {
        return profile?.ProfileKey == Console;
    }

    public static bool IsDevelop(this IProfile profile)
    {
        return profile?.ProfileKey == Development;
    }
}
