using System;
using System.Text.RegularExpressions;

namespace UiPath.Studio.Contracts.Utils
{
    public interface IUrlService
    {
        string StudioHelpUrlFormat { get; }

        string RulesHelpUrlFormat { get; }

        Regex StudioRuleIdRegex { get; }

        /// <summary>
        /// Returns the documentation page for the current build object (version and language)
        /// </summary>
        string GetStudioHelpUrl(Version appVersion);

        /// <summary>
        ///  Returns activity help url for current documentation version
        /// </summary>
        string GetActivityHelpUrl(string activityTypeDisplayName = "");

        /// <summary>
        /// Returns rules help page for the provided documentation version
        /// </summary>
        string GetRulesHelpUrl(Version appVersion, string ruleId);

        /// <summary>
        /// Returns coded rules help page for the provided documentation version
        /// </summary>
        string GetCodedRulesHelpUrl(Version appVersion, string ruleId);
        /// <summary>
        /// Calculates the documentation url from urlFormat
        /// </summary>
        void OpenDocumentation(string urlFormat);

        void OpenIntroVideoUrl(string urlFormat);

        string GetHelpUrl(string urlFormat);

        /// <summary>
        /// Open the url of the id and locale in the default browser
        /// </summary>
        void OpenUrl(string url);

        /// <summary>
        /// Returns the url of the page according to provided page path (without domain) and current application culture info
        /// </summary>
        /// <param name="pagePath">Example: /studio/docs/about-projects</param>
        string GetDocsPageUrl(string pagePath);
    }
}
