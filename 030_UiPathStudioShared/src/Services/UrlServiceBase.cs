/*
 * Builds documentation URLs from format strings and opens them through IAppLauncherService.
 * Derived classes supply the studio and activities formats. This base fills in the UI culture
 * name, captured once per instance, and a major version. That version comes either from the caller
 * or from the running executable's file version, read once in the constructor.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;

using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.Services
{
    public abstract class UrlServiceBase : IUrlService
    {
        private readonly IAppLauncherService _appLauncherService;
        private readonly Version _version;
        protected abstract string WorkflowActivitiesHelpUrlFormat { get; }
        public abstract string StudioHelpUrlFormat { get; }
        public string RulesHelpUrlFormat { get; } = "https://docs.vendor.example/studio/lang-{0}/v20{1}/docs/{2}";
        public Regex StudioRuleIdRegex { get; } = new Regex("^ST-[A-Z]+-[0-9]+$"); //cached regex
        /// <summary>
        /// Taken from CurrentUICulture when the instance is built, with dashes replaced, so en-US
        /// becomes en_US. A later culture change is not picked up.
        /// </summary>
        public string DocumentationCultureName { get; } = System.Globalization.CultureInfo.CurrentUICulture.Name.Replace("-", "_");

        protected UrlServiceBase(IAppLauncherService appLauncherService)
        {
            _appLauncherService = appLauncherService;
            _version = GetVersion();
        }

        public string GetStudioHelpUrl(Version appVersion)
        {
            // Major fills {1}, so version 23.10 makes the v20{1} segment read v2023. Minor is
            // passed as {2}, which the shown formats don't use.
            return string.Format(StudioHelpUrlFormat, DocumentationCultureName, appVersion.Major, appVersion.Minor);
        }

        public string GetUiPathActivityHelpUrl(string activityTypeDisplayName)
        {
            // Spaces become dashes and letters become lowercase: "Type Into" gives type-into,
            // which is appended after the activities root.
            var activityName = activityTypeDisplayName.Replace(" ", "-").ToLowerInvariant();
            var serviceUrl = GetDefaultActivityHelpUrl();
            return $"{serviceUrl}/{activityName}";
        }

        public string GetDefaultActivityHelpUrl()
        {
            return string.Format(WorkflowActivitiesHelpUrlFormat, DocumentationCultureName);
        }

        public string GetRulesHelpUrl(Version appVersion, string ruleId)
        {
            // The rule id must be ST-, then capitals, a dash and digits, for example ST-NMG-001.
            // Anything else, lowercase included, returns null. A null ruleId makes IsMatch throw.
            if (StudioRuleIdRegex.IsMatch(ruleId))
                return string.Format(RulesHelpUrlFormat, DocumentationCultureName, appVersion.Major, ruleId);
            else
                return null;
        }

        public void OpenDocumentation(string urlFormat)
        {
            // Always uses the version read at construction, never one supplied by the caller.
            _appLauncherService.LaunchProcess(GetHelpUrl(urlFormat, _version));
        }

        private Version GetVersion()
        {
            // GetEntryAssembly returns null when there is no managed entry point, so the executing
            // assembly is the fallback. new Version throws if FileVersion is null or isn't dotted
            // numbers, which makes the constructor fail.
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            return new Version(versionInfo.FileVersion);
        }
        private string GetHelpUrl(string serviceHelpUrlFormat, Version appVersion)
        {
            return string.Format(serviceHelpUrlFormat, DocumentationCultureName, appVersion.Major, appVersion.Minor);
        }
    }
}
