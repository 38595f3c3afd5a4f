using System.Activities;

namespace UiPath.Studio.ActivitiesInformation
{
    /// <summary>
    /// An argument of a workflow (xaml or coded) as the project and the packager keep it: the type
    /// is its assembly qualified name.
    /// </summary>
    public class WorkflowArgumentInfo
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Tooltip { get; set; }

        public string Type { get; set; }

        public ArgumentDirection Direction { get; set; }

        public bool Required { get; set; }

        public bool HasDefault { get; set; }

        public bool? IsExpression { get; set; }

        public string DefaultValue { get; set; }
    }
}
