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
    }
}
