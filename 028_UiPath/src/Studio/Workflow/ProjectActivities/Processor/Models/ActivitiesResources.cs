using System.Resources;
using UiPath.Studio.Contracts.Wrappers;
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.Workflow.ProjectActivities.Processor.Models
{
    /// <summary>
    /// Container class to hold all assemblies containing design classes.
    /// </summary>
    public sealed class ActivitiesResources
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivitiesResources" /> class.
        /// </summary>
        /// <param name="viewModelsAssembly">The assembly which contain ViewModel definitions.</param>
        public ActivitiesResources(IAssemblyInfo viewModelsAssembly)
        {
            ViewModelsAssembly = viewModelsAssembly;
        }

        /// <summary>
        /// Gets the associated resource manager assembly.
        /// </summary>
        public IResourceManager Translations { get; set; }

        /// <summary>
        /// Gets the view models assembly.
        /// </summary>
        public IAssemblyInfo ViewModelsAssembly { get; }
    }
}
