using System;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    /// <summary>
    /// Provides basic information about the Studio executable assembly
    /// </summary>
    public interface IStudioAssemblyInfo
    {
        /// <summary>
        /// Version of the Studio Executable
        /// </summary>
        Version Version { get; }
    }
}
