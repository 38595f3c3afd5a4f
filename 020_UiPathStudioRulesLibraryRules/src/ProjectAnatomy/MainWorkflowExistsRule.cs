/*
 * Reports, at error level, a Process project whose entry point workflow file is missing from the
 * project directory. Inspect combines two checks: EntryPointPathExists resolves the entry point
 * name against the directory, and ProjectIsProcess compares the output type. Both must indicate a
 * problem before an error is returned.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.ProjectAnatomy
{
    internal static class MainWorkflowExistsRule
    {
        private const string RuleId = "ST-ANA-006";
        private const string ProcessOutputType = "Process";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

        internal static Rule<IProjectSummary> Get()
        {
            return new Rule<IProjectSummary>(Strings.ST_ANA_006_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_ANA_006_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IProjectSummary project, Rule ruleInstance)
        {
            // EntryPointPathExists runs first, so the file system is checked even for non-Process
            // projects. A library with no entry point still passes because the second test fails.
            if (!EntryPointPathExists(project) && ProjectIsProcess(project))
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    Messages = new List<string> { Strings.ST_ANA_006_ErrorFormat }
                };
            }

            return new InspectionResult { HasErrors = false };
        }

        private static bool EntryPointPathExists(IProjectSummary project)
        {
            // A null or empty entry point name counts as a missing file.
            if (string.IsNullOrEmpty(project.EntryPointName))
            {
                return false;
            }

            return File.Exists(Path.Combine(project.Directory, project.EntryPointName));
        }

        private static bool ProjectIsProcess(IProjectSummary project)
        {
            // A case-sensitive string comparison, so an output type of "process" does not match.
            return project.ProjectOutputType.Equals(ProcessOutputType);
        }
    }
}
