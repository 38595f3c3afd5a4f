using UiPath.NuGet;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;

namespace UiPath.WorkflowCompiler.Core.Services;

public interface IRuntimeDependencyService
{
	/// <summary>
	/// Parse the csproj and return package dependencies
	/// </summary>
	IEnumerable<Package> GetRuntimeDependencies(IWorkflowProjectModel workflowProjectModel);

	/// <summary>
	/// Determine common package dependencies between a list of dependencies (e.g. Activities.UiPath) and a list of all
	/// package dependencies (e.g. UiPath.Excel.Activities.UiPath... , Activities.UiPath, Activities.Utils.v22)
	/// Return the package dependencies list for all runtimes - use the <see cref="Nuspec.OverrideCommonDependencies"/> method to override the dependencies
	/// </summary>
	IEnumerable<Package> GetRuntimeDependencies(IEnumerable<ProjectPackage> dependencies, IEnumerable<ProjectPackage> allPackages);

	/// <summary>
	/// Creates a json file with dependencies for the base runtime in the given folder
	/// </summary>
	void CreateDependencyFile(CreateRuntimeFileArgs args);

	/// <summary>
	/// Clean the dependency file from the given folder
	/// </summary>
	void CleanDependencyFile(string directory);
}
