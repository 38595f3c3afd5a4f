/*
 * Package id, version and target framework to install; PackageSource defaults to null.
 */
using UiPath.Shared;

namespace UiPath.Service.Api;

public record struct InstallPackageInfo(string PackageId, string PackageVersion, TargetFramework TargetFramework, string PackageSource = null);
