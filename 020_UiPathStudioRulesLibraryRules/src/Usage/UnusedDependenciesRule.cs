/*
 * Warns about project dependencies that the adapter reports as unused. Inspect waits on the
 * asynchronous lookup and turns each returned dependency into a project message that carries its
 * name and the dependency itself. The result is marked as failing only when that list is
 * non-empty, using the level and recommendation from the rule instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Usage
{
    public static class UnusedDependenciesRule
    {
        private const string RuleId = "ST-USG-010";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IProjectModel> Get()
        {
            return new Rule<IProjectModel>(Strings.ST_USG_010_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_USG_010_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IProjectModel projectModel, Rule ruleInstance)
        {
            var inspectionMessages = new List<InspectionMessage>();

            // The lookup runs on a thread-pool task and .Result blocks the inspecting thread until
            // it ends; a failure surfaces from .Result as an AggregateException, which is not
            // caught here.
            var dependencies = Task.Run(async () => await UnusedDependenciesContextAdapter.GetUnusedDependencies(projectModel)).Result;
            foreach (var dependency in dependencies)
            {
                inspectionMessages.Add(new ProjectMessage
                {
                    Message = string.Format(Strings.ST_USG_010_ErrorFormat, dependency.Name),
                    Dependency = dependency
                });
            }

            // An empty dependency list yields HasErrors = false with no messages.
            if (inspectionMessages.Count > 0)
            {
                return new InspectionResult
                {
                    HasErrors = true,
                    InspectionMessages = inspectionMessages,
                    ErrorLevel = ruleInstance.ErrorLevel,
                    RecommendationMessage = ruleInstance.RecommendationMessage
                };
            }

            else
            {
                return new InspectionResult
                {
                    HasErrors = false,
                };
            }
        }
    }
}
