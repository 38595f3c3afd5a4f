/*
 * Loads project settings from a project directory for a given ProjectConfiguration and returns the
 * loaded values per configuration.
 */
using System.Threading.Tasks;
using UiPath.Project.ProjectSettings;

namespace UiPath.Project.Interfaces
{
    public interface ISettingsLoader
    {
        SettingsConfigurationValues GetConfiguration(ProjectConfiguration configuration);

        void Load(string projectDirectory, ProjectConfiguration configuration);

        /// <summary>
        /// Same as the two-argument Load, but takes ParallelOptions to limit or cancel the work.
        /// </summary>
        void Load(string projectDirectory, ProjectConfiguration configuration, ParallelOptions parallelOptions);

        bool CanLoad(string projectDirectory, ProjectConfiguration configuration);
    }
}
