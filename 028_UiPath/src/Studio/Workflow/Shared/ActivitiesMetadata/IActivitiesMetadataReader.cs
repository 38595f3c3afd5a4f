using System.Reflection;

namespace UiPath.Studio.Workflow.Shared.ActivitiesMetadata
{
    /// <summary>
    /// Web activities metadata reader
    /// </summary>
    public interface IActivitiesMetadataReader
    {
        /// <summary>
        /// Parses and returns the activity metadata from the assembly
        /// </summary>
        /// <param name="assembly">The assembly object</param>
        /// <returns>The activity metadata</returns>
        ActivitiesAssemblyInformation ParseActivityMetadata(Assembly assembly);
    }
}
