/*
 * Maps workflow argument descriptions onto the project's argument lists and onto an entry point's
 * lists. Both targets are built from the same two direction filters.
 */
using System.Activities;
using System.Collections.Generic;
using System.Linq;
using UiPath.Project.ProjectData;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Project
{
    /// <summary>
    /// Writes the arguments read from a workflow into project.json: in arguments to the input
    /// list, out arguments to the output list, in/out arguments to both. Null clears them.
    /// </summary>
    public static class WorkflowArgumentsExtensions
    {
        public static void SetProjectArguments(this IWorkflowProject project, IEnumerable<WorkflowArgumentInfo> arguments)
        {
            // Null arguments set Arguments to null. An empty sequence instead gives a
            // ProjectArguments with two empty lists.
            project.Arguments = arguments == null
                ? null
                : new ProjectArguments { Input = GetInput(arguments), Output = GetOutput(arguments) };
        }

        public static void SetArguments(this EntryPoint entryPoint, IEnumerable<WorkflowArgumentInfo> arguments)
        {
            // An entry point never receives null lists, unlike the project: null arguments give
            // empty lists.
            entryPoint.Input = arguments == null ? new List<ProjectInArgument>() : GetInput(arguments);
            entryPoint.Output = arguments == null ? new List<ProjectOutArgument>() : GetOutput(arguments);
        }

        /// <summary>
        /// This filter excludes Out instead of matching In, so InOut arguments are included. Only
        /// input entries carry Required, HasDefault, IsExpression and DefaultValue. The arguments
        /// are enumerated here and again in GetOutput, so a lazy source runs twice.
        /// </summary>
        private static List<ProjectInArgument> GetInput(IEnumerable<WorkflowArgumentInfo> arguments) =>
            arguments.Where(a => a.Direction != ArgumentDirection.Out)
                .Select(a => new ProjectInArgument
                {
                    Name = a.Name,
                    DisplayName = a.DisplayName,
                    Tooltip = a.Tooltip,
                    Type = a.Type,
                    Required = a.Required,
                    HasDefault = a.HasDefault,
                    IsExpression = a.IsExpression,
                    DefaultValue = a.DefaultValue
                })
                .ToList();

        /// <summary>
        /// Excluding In keeps Out and InOut. For example, In a, Out b and InOut c give input [a, c]
        /// and output [b, c].
        /// </summary>
        private static List<ProjectOutArgument> GetOutput(IEnumerable<WorkflowArgumentInfo> arguments) =>
            arguments.Where(a => a.Direction != ArgumentDirection.In)
                .Select(a => new ProjectOutArgument
                {
                    Name = a.Name,
                    DisplayName = a.DisplayName,
                    Tooltip = a.Tooltip,
                    Type = a.Type
                })
                .ToList();
    }
}
