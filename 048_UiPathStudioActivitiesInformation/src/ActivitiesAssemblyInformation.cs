using System.Collections.Generic;
using UiPath.ActivitiesMetadata;
using UiPath.StudioWeb.StudioCommon.Bindings;

namespace UiPath.Studio.ActivitiesInformation
{
    /// <summary>
    /// The activities metadata an activities assembly carries as its ActivitiesMetadata.json
    /// resource, with the package bindings it registers.
    /// </summary>
    public class ActivitiesAssemblyInformation
    {
        public List<ActivityInformation> Activities { get; set; } = new();

        /// <summary>Full name of the type that registers the activities' design api.</summary>
        public string DesignerRegistrationType { get; set; }

        public ActivityPackageBindings BindingDefinition { get; set; }

        /// <summary>Name of the resource manager of the activities' texts (older metadata, one name).</summary>
        public string ResourceManagerName { get; set; }

        /// <summary>Names of the resource managers of the activities' texts; when absent, ResourceManagerName is read.</summary>
        public string[] ResourceManagerNames { get; set; }
    }
}
