/*
 * Immutable argument set for a package restore: project path, destination, restore context and
 * optional logger.
 */
using NuGet.Common;

using UiPath.Studio.Workflow.Shared.Utilities;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public record RestoreCommandArgs(string ProjectPath, string Destination, PackageRestoreContext RestoreContext, ILogger Logger = null) { }
