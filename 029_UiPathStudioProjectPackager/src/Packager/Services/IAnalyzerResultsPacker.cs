using System.Collections.Generic;
using UiPath.Analyzer.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    /// <summary>
    /// Collects enabled analyzer rules and project validation errors for a project so they can be
    /// packaged.
    /// </summary>
    public interface IAnalyzerResultsPacker
    {
        /// <summary>
        /// Set project directory
        /// </summary>               
        void SetProjectDirectory(string projectDirectory);

        /// <summary>
        /// Adds the enabled rules to package
        /// </summary>                
        void AddEnabledRules(IReadOnlyCollection<ConfigurationEntry> rules);

        /// <summary>
        /// Adds an error from project validation to packager
        /// </summary>                
        void AddError(ErrorSource errorSource);

        void Setup();

        void Cleanup();
    }
}
