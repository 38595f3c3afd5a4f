/*
 * Reports persistence activities used where persistence is not allowed. That is any workflow of a
 * project without persistence support, or a non-entry-point workflow of a project that has it.
 * Inspect skips the entry points of persistence-enabled projects. Otherwise WalkThrough finds
 * activities whose resolved type carries PersistentActivityAttribute, and AddMessageIfInvalid
 * decides for each one whether to report it. That decision uses a ValidatePersistenceDependsOn
 * attribute type, loaded by name through reflection and cached in a static field. If the
 * activity's type carries that attribute, the activity is reported only when the named property's
 * expression matches the expected one. Otherwise it is always reported.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UiPath.Activities.Contracts.Persistence;
using UiPath.Shared;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices
{
    internal static class PersistenceActivityRule
    {
        private const string RuleId = "ST-DBP-024";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

        /// <summary>
        /// A lazily filled cache. A failed lookup leaves it null, so Type.GetType is tried again on
        /// each later call until it succeeds.
        /// </summary>
        private static Type ValidatePersistenceDependsOnAttributeType;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(name: Strings.ST_DBP_024_Name, id: RuleId, inspector: Inspect)
            {
                RecommendationMessage = Strings.ST_DBP_024_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            // An entry point of a persistence-enabled project is the one place these activities
            // are accepted, so no walk is done.
            if (workflowModel.Project.SupportsPersistence && IsEntryPoint(workflowModel.RelativePath, workflowModel.Project))
            {
                return new InspectionResult
                {
                    HasErrors = false
                };
            }

            var messageList = new List<InspectionMessage>();

            WalkThrough(workflowModel.Root, messageList);

            if (messageList.Count > 0)
            {
                return new InspectionResult()
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = workflowModel.Project.SupportsPersistence
                        ? ruleInstance.RecommendationMessage
                        : Strings.ST_DBP_024_Recommendation_EnablePersistenceFlag,
                    InspectionMessages = messageList
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        private static bool IsEntryPoint(string relativePath, IProjectSummary projectModel)
        {
            // Matches either the main entry point or any listed entry point; the "?. == true" form
            // treats a null EntryPoints list as not containing the path.
            return relativePath == projectModel.EntryPointName || projectModel.EntryPoints?.Contains(relativePath) == true;
        }

        private static bool TryGetValidatePersistenceDependsOnAttributeType(out Type type)
        {
            if (ValidatePersistenceDependsOnAttributeType != null)
            {
                type = ValidatePersistenceDependsOnAttributeType;
                return true;
            }

            type = null;

            // The attribute type is loaded by name only. A null result and any exception both mean
            // "not available", and the rule then reports every persistence activity.
            try
            {
                type = Type.GetType("UiPath.Platform.Attributes.ValidatePersistenceDependsOnAttribute, UiPath.Platform");
            }
            catch (Exception)
            {
                // do nothing
            }

            ValidatePersistenceDependsOnAttributeType = type;
            return type != null;
        }

        /// <summary>
        /// Recursive method that adds persistence activities without proper don't persist to the message list
        /// </summary>
        /// <param name="activityModel">Current activity model</param>
        /// <param name="messageList">List of messages</param>
        private static void WalkThrough(IActivityModel activityModel, List<InspectionMessage> messageList)
        {
            if (activityModel == null)
            {
                return;
            }

            // If GetTypeSafe yields null, the attribute check is skipped and the activity is not
            // reported, but its children are still walked.
            if (activityModel.Type.GetTypeSafe()?.GetCustomAttribute<PersistentActivityAttribute>() != null)
            {
                AddMessageIfInvalid(activityModel, messageList);
            }

            // Children are walked even after a match, so nested persistence activities each get
            // their own message.
            foreach (var childActivityModel in activityModel.Children)
            {
                WalkThrough(childActivityModel, messageList);
            }
        }

        private static void AddMessageIfInvalid(IActivityModel activityModel, List<InspectionMessage> messageList)
        {
            object validatePersistenceDependsOnAttribute = null;

            if (TryGetValidatePersistenceDependsOnAttributeType(out var attrType) && attrType != null)
            {
                validatePersistenceDependsOnAttribute = activityModel.Type.GetTypeSafe()?.GetCustomAttribute(attrType);
            }

            // When the activity's type has no such attribute, or the attribute type could not be
            // loaded, the activity is reported unconditionally.
            if (validatePersistenceDependsOnAttribute is Attribute attr && attrType != null)
            {
                // Both values are read by reflection; a missing property on the attribute type
                // leaves the corresponding string null.
                var propertyName = (string)attrType.GetProperty("PropertyName")?.GetValue(attr);
                var persistenceDependencyExpression = (string)attrType.GetProperty("ExpectedPropertyValueExpression")?.GetValue(attr);

                // The attribute's PropertyName is matched against each property's DisplayName.
                var propertyModel = activityModel.Properties.FirstOrDefault(p => p.DisplayName == propertyName);

                // The comparison ignores case under the invariant culture, so an expected "True"
                // matches a defined "true" and the activity is reported. If the named property is
                // not found, nothing is reported.
                if (propertyModel != null && string.Equals(propertyModel.DefinedExpression, persistenceDependencyExpression, StringComparison.InvariantCultureIgnoreCase))
                {
                    AddActivityMessage(activityModel, messageList);
                }
            }
            else
            {
                AddActivityMessage(activityModel, messageList);
            }
        }

        private static void AddActivityMessage(IActivityModel activityModel, List<InspectionMessage> messageList)
        {
            messageList.Add(new ActivityMessage()
            {
                Message = string.Format(Strings.ST_DBP_024_ErrorFormat),
                ActivityId = activityModel.GetActivityId(),
                ActivityDisplayName = activityModel.DisplayName
            });
        }
    }
}
