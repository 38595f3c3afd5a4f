namespace UiPath.Project.ProjectData
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Helper methods for WorkflowProject definition.
    /// </summary>
    public static class WorkflowProjectDefaults
    {
        /// <summary>
        /// Retrieves the version number taken from the assembly information of this library.
        /// Used to determine whether the project was created in a later version of Studio than the version
        /// currently running.
        /// </summary>
        /// <returns>The version number.</returns>
        public static Version GetStudioVersion()
        {
            return Assembly.GetAssembly(typeof(WorkflowProjectDefaults)).GetName().Version;
        }

        /// <summary>
        /// Get new workflow file name
        /// </summary>
        /// <param name="type">Discriminates Process from Library types</param>
        public static string GetDefaultWorkflow(OutputType type = OutputType.Process)
        {
            switch (type)
            {
                case OutputType.Process:
                    return "Main.xaml";
                case OutputType.Library:
                    return "NewActivity.xaml";
                default:
                    return "Main.xaml";
            }
        }
    }
}
