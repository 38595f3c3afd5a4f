/*
 * One enabled analyzer rule as written to the analysis results JSON, with the error messages
 * collected for it.
 */
using System.Collections.Generic;
using UiPath.Analyzer.Shared;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    internal class JsonFileRuleEntry
    {
        public string RuleId { get; set; }

        public string RuleName { get; set; }

        /// <summary>
        /// Starts empty so AnalyzerResultsPacker.AddError can append without a null check.
        /// </summary>
        public List<string> ErrorsDescription { get; set; } = new List<string>();

        public List<ConfigurationParameter> Parameters { get; set; }

        public string Severity { get; set; }
    }
}
