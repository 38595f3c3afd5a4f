/*
 * Builds help links from format strings for help and rule pages, with lookups by app version,
 * activity name or rule id. It also exposes a regex for rule ids and opens documentation from a
 * format.
 */
using System;
using System.Text.RegularExpressions;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface IUrlService
    {
        string StudioHelpUrlFormat { get; }
        string RulesHelpUrlFormat { get; }
        Regex StudioRuleIdRegex { get; }
        string GetStudioHelpUrl(Version appVersion);
        string GetUiPathActivityHelpUrl(string activityTypeDisplayName);
        string GetDefaultActivityHelpUrl();
        string GetRulesHelpUrl(Version appVersion, string ruleId);
        void OpenDocumentation(string urlFormat);
    }
}
