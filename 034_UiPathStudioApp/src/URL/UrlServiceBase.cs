/*
 * Builds documentation URLs and opens them through an IAppLauncherService, while subclasses supply
 * only the studio help and activity help formats. Rule ids are routed by two regexes to
 * RulesHelpUrlFormat or RulesXHelpUrlFormat, whereas coded rules always use
 * CodedRulesHelpUrlFormat. Culture and documentation version segments come from UrlHelper, and
 * each Open method hands its finished URL to LaunchProcess.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Shared.Interfaces;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.App.URL
{
    public abstract class UrlServiceBase : IUrlService
    {
        private readonly IAppLauncherService _appLauncherService;
        protected abstract string WorkflowActivitiesHelpUrlFormat { get; }
        public string RulesHelpUrlFormat { get; } = "https://docs.uipath.com/{0}/studio/standalone/{1}/user-guide/{2}";
        public string RulesXHelpUrlFormat { get; } = "https://docs.uipath.com/{0}/studiox/standalone/{1}/user-guide/{2}";
        public string CodedRulesHelpUrlFormat { get; } = "https://docs.uipath.com/{0}/studio/standalone/{1}/user-guide/{2}";
        /// <summary>
        /// Matches ids such as ST-ABC-12: ST, a hyphen, uppercase letters, a hyphen and digits,
        /// anchored at both ends.
        /// </summary>
        public Regex StudioRuleIdRegex { get; } = new Regex("^ST-[A-Z]+-[0-9]+$");
        public Regex StudioXRuleIdRegex { get; } = new Regex("^STX-[A-Z]+-[0-9]+$");
        public abstract string StudioHelpUrlFormat { get; }

        protected UrlServiceBase(IAppLauncherService appLauncherService)
        {
            _appLauncherService = appLauncherService;
        }

        public string GetStudioHelpUrl(Version appVersion)
        {
            return UrlHelper.GetHelpUrl(StudioHelpUrlFormat);
        }

        /// <summary>
        /// Spaces become hyphens and the name is lowercased, so Send Mail becomes send-mail, which
        /// fills the second placeholder after the culture name.
        /// </summary>
        public string GetActivityHelpUrl(string activityTypeDisplayName = "")
        {
            var displayName = activityTypeDisplayName.Replace(" ", "-").ToLowerInvariant();
            return string.Format(WorkflowActivitiesHelpUrlFormat, UrlHelper.DocumentationCultureName, displayName);
        }

        public string GetRulesHelpUrl(Version appVersion, string ruleId)
        {
            var urlFormat = GetUrlTemplate(ruleId);
            // Returns null when the id matches neither regex; otherwise fills culture,
            // documentation version and the lowercased id, so ST-ABC-12 becomes st-abc-12.
            return !(urlFormat is null) ? string.Format(urlFormat, UrlHelper.DocumentationCultureName, UrlHelper.GetDocumentationVersion(appVersion), ruleId.ToLower()) : null;
        }

        /// <summary>
        /// Unlike GetRulesHelpUrl, no regex check is made: the id is lowercased and underscores
        /// become hyphens, so Rule_X becomes rule-x.
        /// </summary>
        public string GetCodedRulesHelpUrl(Version appVersion, string ruleId)
            => string.Format(
                CodedRulesHelpUrlFormat,
                UrlHelper.DocumentationCultureName,
                UrlHelper.GetDocumentationVersion(appVersion),
                ruleId.ToLower().Replace('_', '-'));

        public string GetUrlTemplate(string ruleId)
        {
            // The studio pattern is tried first; because it needs a hyphen straight after ST, an
            // STX id can't match it and falls through to the second regex.
            if (StudioRuleIdRegex.IsMatch(ruleId))
            {
                return RulesHelpUrlFormat;
            }

            if (StudioXRuleIdRegex.IsMatch(ruleId))
            {
                return RulesXHelpUrlFormat;
            }

            return null;
        }

        [SuppressMessage("Usage", "CA2001: Avoid calling problematic methods", Justification = "False positive, called in a nongeneric method")]
        public void OpenDocumentation(string urlFormat)
        {
            _appLauncherService.LaunchProcess(GetHelpUrl(urlFormat));
        }

        [SuppressMessage("Usage", "CA2001: Avoid calling problematic methods", Justification = "False positive, called in a nongeneric method")]
        public void OpenIntroVideoUrl(string urlFormat)
        {
            _appLauncherService.LaunchProcess(GetIntroVideoUrl(urlFormat));
        }

        public string GetHelpUrl(string urlFormat)
        {
            return UrlHelper.GetHelpUrl(urlFormat);
        }

        /// <summary>
        /// Appends pagePath after the user-guide segment of a fixed studio format and passes the
        /// result to GetHelpUrl.
        /// </summary>
        public string GetDocsPageUrl(string pagePath)
        {
            return GetHelpUrl("https://docs.uipath.com/{0}/studio/standalone/{1}/user-guide/" + pagePath);
        }

        private string GetIntroVideoUrl(string baseUrl)
        {
            return UrlHelper.GetIntroVideoUrl(baseUrl);
        }

        [SuppressMessage("Usage", "CA2001: Avoid calling problematic methods", Justification = "False positive, called in a nongeneric method")]
        public void OpenUrl(string url)
        {
            // Launches the given URL exactly as passed, with no formatting.
            _appLauncherService.LaunchProcess(url);
        }
    }
}
