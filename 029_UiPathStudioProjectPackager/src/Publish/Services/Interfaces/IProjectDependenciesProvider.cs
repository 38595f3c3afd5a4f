using System.Collections.Generic;
using UiPath.NuGet;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    // classifies package dependencies, e.g. direct dependencies, indirect dependencies, UiPath only dependencies their versions, etc.
    public interface IProjectDependenciesProvider
    {
        /// <summary>
        /// The method takes all the dependencies that a NuGet package or project has and filters
        /// the ones that are belonging to the project/package repository included with the provided package
        /// </summary>
        /// <param name="package">The package or repository for which we want to exclude the local package dependencies</param>
        /// <returns>Package dependencies that are not provided with the current package/project</returns>
        IEnumerable<Package> GetDependencies(Package package);
    }
}
