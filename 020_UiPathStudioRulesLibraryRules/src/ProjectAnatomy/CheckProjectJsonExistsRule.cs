/*
 * Fails the project with an error-level result when the project file cannot be found under the
 * project directory. The failure is reported as a single plain-text message rather than as
 * per-activity messages.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.ProjectAnatomy
{
    internal static class CheckProjectJsonExistsRule
    {
        private const string RuleId = "ST-ANA-005";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

        internal static Rule<IProjectSummary> Get()
        {
            return new Rule<IProjectSummary>(Strings.ST_ANA_005_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_ANA_005_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IProjectSummary project, Rule ruleInstance)
        {
            // Path.Combine returns ProjectFilePath unchanged when it is already rooted, and throws
            // if either part is null. Two empty parts give an empty string, which the next check
            // catches.
            var projectPath = Path.Combine(project.Directory, project.ProjectFilePath);
            
            if (string.IsNullOrEmpty(projectPath) || !File.Exists(projectPath))
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    Messages = new List<string> { Strings.ST_ANA_005_ErrorFormat }
                };
            }

            // Any existing file passes; its contents are not read here.
            return new InspectionResult { HasErrors = false };
        }
    }
}
