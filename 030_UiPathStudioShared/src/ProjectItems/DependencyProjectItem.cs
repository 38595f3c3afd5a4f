/*
 * Project tree node for one package dependency, showing its version range, whether it resolved,
 * and an icon for its state. Top-level items are built from a ProjectPackage and ask the
 * dependencies service for the range and the resolved version. Their children are the resolved
 * package's own dependencies, built through the factory with the explicit-value constructor, so
 * the tree expands one level at a time on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.ProjectItems;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class DependencyProjectItem : ProjectItemBase, IEquatable<DependencyProjectItem>
    {
        #region Fields
        protected readonly IProjectItemFactory _factory;
        protected readonly IPackageDependenciesService _packageDependenciesService;
        private readonly ProjectPackage _projectPackage;

        private const string ValidDependencyIconImageUri = "DependencyIcon";
        private const string InvalidDependencyIconImageUri = "BrokenDependencyIcon";
        private const string UnresolvedDependecyRangeIconImageUri = "UnresolvedDependencyIcon";
        private const string OtherVersionResolvedDependencyImageUri = "OtherVersionResolvedDependencyIcon";
        /// <summary>
        /// Set only when the item resolved; IconUri compares it with ResolvedVersion.
        /// </summary>
        private readonly string _minRequiredVersion;
        #endregion

        public DependencyProjectItem(IProjectItemFactory factory,
            IProjectItem parent,
            IPackageDependenciesService packageDependenciesService,
            ProjectPackage projectPackage) : base(parent)
        {
            _factory = factory;
            _packageDependenciesService = packageDependenciesService;
            _projectPackage = projectPackage;
            Name = projectPackage.Id;
            VersionRange = _packageDependenciesService.GetVersionRange(projectPackage.Version, projectPackage.RuntimeBehavior);
            IsValid = projectPackage.IsValid;


            // An invalid package is never looked up, so it stays unresolved, with no
            // ResolvedVersion and no minimum version.
            if (IsValid && _packageDependenciesService.TryGetResolvedVersion(projectPackage.Id, out var version))
            {
                IsResolved = true;
                ResolvedVersion = version;
                _minRequiredVersion = projectPackage.Version;
            }
        }

        /// <summary>
        /// Used for transitive dependencies, whose validity is taken as given and whose resolution
        /// state comes from the caller.
        /// </summary>
        public DependencyProjectItem(IProjectItemFactory factory,
            IProjectItem parent,
            IPackageDependenciesService packageDependenciesService,
            string packageId,
            string versionRange,
            string minVersion,
            bool isResolved,
            string resolvedVersion) : base(parent)
        {
            _factory = factory;
            _packageDependenciesService = packageDependenciesService;
            Name = packageId;
            VersionRange = versionRange;
            IsValid = true;
            IsResolved = isResolved;
            ResolvedVersion = resolvedVersion;
            _minRequiredVersion = minVersion;
        }

        public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh = false)
        {
            // Cached after the first build, and refresh rebuilds it. Unresolved items cache an
            // empty list, so they show no children.
            if (_children == null | refresh)
            {
                var children = new List<IProjectItem>();

                if (IsResolved)
                {
                    // Dependencies are read for the resolved version, not for the requested range.
                    var dependencyPackageStates = _packageDependenciesService.GetPackageDepenciesState(Name, ResolvedVersion);

                    // A child counts as resolved only when its state is Resolved; any other state
                    // gives an unresolved child that never expands.
                    children.AddRange(dependencyPackageStates.Select(dep => _factory.CreateDependencyProjectItem(this, dep.Id, dep.VersionRange,
                        dep.MinVersion, dep.State == PackageDependencyResolvedState.Resolved, dep.ResolvedVersion)));
                }
                _children = children;
            }

            return _children;
        }

        public override ProjectItemType ProjectItemType => ProjectItemType.Dependency;

        public override string IconUri
        {
            get
            {
                // The checks run in order, so an invalid item shows the broken icon even if it
                // resolved. For example, a minimum of "1.2.0" resolved as "1.3.0" gives the
                // other-version icon, while matching strings give the normal icon.
                if (!IsValid) return InvalidDependencyIconImageUri;
                if (!IsResolved) return UnresolvedDependecyRangeIconImageUri;
                if (ResolvedVersion != _minRequiredVersion) return OtherVersionResolvedDependencyImageUri;
                
                return ValidDependencyIconImageUri;
            }
        }

        public bool IsResolved { get; }
        public string ResolvedVersion { get; }
        public string VersionRange { get; }

        public override bool Equals(object obj)
        {
            if (!(obj is DependencyProjectItem other))
            {
                return false;
            }

            return this.Equals(other);
        }

        /// <summary>
        /// The minimum version and the parent are left out, so the same package in the same state
        /// under different parents compares equal.
        /// </summary>
        public bool Equals(DependencyProjectItem other) => (Name, VersionRange, IsValid, IsResolved, ResolvedVersion) ==
                                                           (other.Name, other.VersionRange, other.IsValid, other.IsResolved, other.ResolvedVersion);

        /// <summary>
        /// Hashes exactly the compared fields, which keeps equal items in the same hash bucket.
        /// </summary>
        public override int GetHashCode() => (Name, VersionRange, IsValid, IsResolved, ResolvedVersion).GetHashCode();
    }
}
