/*
 * Represents one package dependency as a project tree node with its versions, resolution state and
 * icon. The first constructor derives that state from a ProjectPackage by querying
 * IPackageDependenciesService. The second takes values already computed, and its parameters are
 * what GetChildren supplies when it builds child nodes from the service's dependency state.
 * Children are built once on demand, and the icon is chosen from validity, resolution, missing
 * dependencies and versions in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.App.Desktop.ProjectItems.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.App.Desktop.ProjectItems;

public class DependencyProjectItem : ProjectItemBase, IEquatable<DependencyProjectItem>
{
    private const string ValidDependencyIconImageUri = "DependencyIcon";
    private const string InvalidDependencyIconImageUri = "BrokenDependencyIcon";
    private const string UnresolvedDependecyRangeIconImageUri = "UnresolvedDependencyIcon";
    private const string UnresolvedSubDependenciesIcon = "UnresolvedSubDependenciesIcon";
    private const string OtherVersionResolvedDependencyImageUri = "OtherVersionResolvedDependencyIcon";

    internal static readonly string[] FrameworkMetaPackages = ["NETStandard.Library"];

    private readonly IProjectItemFactory _factory;
    private readonly IPackageDependenciesService _packageDependenciesService;

    public DependencyProjectItem(
        IProjectItemFactory factory,
        IProjectItem parent,
        IPackageDependenciesService packageDependenciesService,
        ProjectPackage projectPackage)
        : base(parent)
    {
        _factory = factory;
        _packageDependenciesService = packageDependenciesService;
        Name = projectPackage.Id;
        VersionRange = _packageDependenciesService.GetVersionRange(projectPackage.Version, projectPackage.RuntimeBehavior);
        IsValid = projectPackage.IsValid;
        IsNetCorePlatformPackage = _packageDependenciesService.IsNetCorePlatformPackage(Name);
        // When no resolved version is found, IsResolved stays false and ResolvedVersion and
        // MinRequiredVersion stay null, so the missing-dependency query below receives a null
        // version.
        if (_packageDependenciesService.TryGetResolvedVersion(projectPackage.Id, out var resolvedVersion))
        {
            IsResolved = true;
            ResolvedVersion = resolvedVersion;
            MinRequiredVersion = projectPackage.Version;
        }

        HasMissingDependencies = _packageDependenciesService.HasMissingDependencies(Name, ResolvedVersion);
    }

    public DependencyProjectItem(
        IProjectItemFactory factory,
        IProjectItem parent,
        IPackageDependenciesService packageDependenciesService,
        string packageId,
        string versionRange,
        string minVersion,
        bool isResolved,
        bool isNetCorePlatformPackage,
        string resolvedVersion,
        bool hasMissingDependencies) : base(parent)
    {
        _factory = factory;
        _packageDependenciesService = packageDependenciesService;
        Name = packageId;
        VersionRange = versionRange;
        // Values are taken as given, and items built this way are always marked valid.
        IsValid = true;
        IsResolved = isResolved;
        MinRequiredVersion = minVersion;
        IsNetCorePlatformPackage = isNetCorePlatformPackage;
        ResolvedVersion = resolvedVersion;
        HasMissingDependencies = hasMissingDependencies;
    }

    public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh = false)
    {
        // The list is built on the first call and then reused; the refresh flag is not consulted.
        // Unresolved items and skipped packages get an empty list.
        if (_children is null)
        {
            var children = new List<IProjectItem>();
            if (IsResolved && !ShouldSkipWalking(Name))
            {
                var dependencies = _packageDependenciesService.GetPackageDependenciesState(Name, ResolvedVersion);
                // Each dependency state becomes a child whose resolved flag is true only for
                // PackageDependencyResolvedState.Resolved; the arguments follow the second
                // constructor's parameter order.
                children.AddRange(dependencies.Select(dep => _factory.CreateDependencyProjectItem(this, dep.Id, dep.VersionRange, dep.MinVersion, dep.State == PackageDependencyResolvedState.Resolved, dep.IsNetCorePlatformPackage, dep.ResolvedVersion, dep.HasMissingDependencies)));
            }

            _children = children;
        }

        return _children;
    }

    public override ProjectItemType ProjectItemType => ProjectItemType.Reference;

    /// <summary>
    /// The first match wins: invalid, then unresolved, then missing sub-dependencies, then a
    /// resolved version that differs from the minimum. Versions compare as strings, so minimum
    /// 1.0.0 with resolved 1.2.0 gives the other-version icon, and so would 1.0 against 1.0.0.
    /// </summary>
    public override string IconUri => !IsValid ? InvalidDependencyIconImageUri :
                               !IsResolved ? UnresolvedDependecyRangeIconImageUri :
                               HasMissingDependencies ? UnresolvedSubDependenciesIcon :
                               ResolvedVersion != MinRequiredVersion ? OtherVersionResolvedDependencyImageUri : ValidDependencyIconImageUri;

    public bool IsResolved { get; }

    /// <summary>
    /// It can be set after construction but is not part of Equals or GetHashCode, so changing it
    /// leaves the hash unchanged.
    /// </summary>
    public bool HasMissingDependencies { get; set; }

    public bool IsNetCorePlatformPackage { get; }

    public string ResolvedVersion { get; }

    public string MinRequiredVersion { get; }

    public string VersionRange { get; }

    public override bool Equals(object obj)
    {
        return obj is DependencyProjectItem dpi && Equals(dpi);
    }

    public bool Equals(DependencyProjectItem other)
    {
        // Tuple equality over six fields. MinRequiredVersion and HasMissingDependencies are left
        // out, so items that differ only there compare equal. The hash below uses the same six
        // fields.
        return (Name, VersionRange, IsValid, IsResolved, IsNetCorePlatformPackage, ResolvedVersion) ==
            (other.Name, other.VersionRange, other.IsValid, other.IsResolved, other.IsNetCorePlatformPackage, other.ResolvedVersion);
    }

    public override int GetHashCode() => (Name, VersionRange, IsValid, IsResolved, IsNetCorePlatformPackage, ResolvedVersion).GetHashCode();

    /// <summary>
    /// The name test uses the argument, but the platform-package test uses this item's own flag,
    /// whatever name is passed.
    /// </summary>
    public bool ShouldSkipWalking(string packageName) =>
        FrameworkMetaPackages.Contains(packageName) ||
        IsNetCorePlatformPackage;
}
