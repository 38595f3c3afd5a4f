using System.Collections.Generic;
using System.Linq;
using UiPath.Shared;
using UiPath.Studio.ActivitiesInformation;
using UiPath.StudioCommon.ActivitiesMetadata;

namespace UiPath.WorkflowProcessor.Common.Utils
{
    public static class WorkflowInformationHelper
    {
        /// <summary>
        /// Adds to each argument the display name and tooltip that the workflow's information file
        /// (the <see cref="WorkflowInformation"/> json beside it) gives an argument of the same name.
        /// Without such a file, or when it can't be read, the arguments are returned as they are.
        /// </summary>
        public static IEnumerable<WorkflowArgumentInfo> GetAdditionalInfoFromJson(this IEnumerable<WorkflowArgumentInfo> arguments, string jsonPath)
        {
            WorkflowInformation information = null;
            try
            {
                if (System.IO.File.Exists(jsonPath))
                {
                    information = JsonParser.DeserializeObject<WorkflowInformation>(System.IO.File.ReadAllText(jsonPath));
                }
            }
            catch (System.Exception e)
            {
                e.Trace();
            }

            var byName = information?.Arguments?.Where(a => a?.Name != null).GroupBy(a => a.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var argument in arguments)
            {
                if (byName != null && byName.TryGetValue(argument.Name, out var info))
                {
                    argument.DisplayName = info.DisplayName;
                    argument.Tooltip = info.Tooltip;
                }

                yield return argument;
            }
        }

        /// <summary>
        /// The information a loaded workflow carries in itself: its annotation as tooltip and each
        /// argument with its annotation and whether it is required (031 CompilerUtils uses this when
        /// the workflow has no information file).
        /// </summary>
        public static WorkflowInformation ExtractInformation(System.Activities.ActivityBuilder activityBuilder)
        {
            if (activityBuilder == null)
            {
                return null;
            }

            return new WorkflowInformation
            {
                Tooltip = System.Activities.Presentation.Annotations.Annotation.GetAnnotationText(activityBuilder),
                Arguments = activityBuilder.Properties.Select(p => new ArgumentInformation
                {
                    Name = p.Name,
                    DisplayName = p.Name,
                    Tooltip = System.Activities.Presentation.Annotations.Annotation.GetAnnotationText(p),
                    IsRequired = p.Attributes.OfType<System.Activities.RequiredArgumentAttribute>().Any(),
                }).ToList(),
            };
        }
    }
}
