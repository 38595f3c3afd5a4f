using System;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    /// <summary>
    /// Encapsulates methods for use when dealing with interrogation of available robot runtimes
    /// </summary>
    public interface IRobotRuntimeService
    {
        /// <summary>
        /// Returns a known & tested robot runtime that we can bundle with Studio
        /// </summary>
        /// <returns>Bundled version of the robot runtime</returns>
        Version GetCompatibleRobotRuntime();
    }
}
