/*
 * Inputs for writing one design-to-runtime package mapping file into a folder.
 */
namespace UiPath.WorkflowCompiler.Core.Services;

public record CreateRuntimeFileArgs(
    string PackageName,
    string PackageVersion,
    string RuntimePackageName,
    string RuntimePackageVersion,
    string DestinationDirectory);
