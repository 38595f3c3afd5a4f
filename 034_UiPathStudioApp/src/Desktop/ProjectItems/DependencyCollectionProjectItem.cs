/*
 * Represents a project's dependencies as a tree node whose children are one item per referenced
 * package, built through the factory. Children are built on first request, cached in _children,
 * rebuilt when refresh is true and sorted with the base Comparer. Two nodes are equal when they
 * hold the same project instance by reference, and the hash depends only on that project, which
 * keeps GetHashCode consistent with Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.App.Desktop.ProjectItems.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Packaging;
using ProjectItemType = UiPath.Studio.Contracts.Project.ProjectItemType;

namespace UiPath.Studio.App.Desktop.ProjectItems;

public class DependencyCollectionProjectItem : ProjectItemBase, IEquatable<DependencyCollectionProjectItem>, IBreadthFirstSubtreeRoot
{
        private const string ReferenceCollectionImageUri = "ProjectDependenciesNode";
        protected readonly IProjectItemFactory _factory;
        protected readonly IProject _project;

        public DependencyCollectionProjectItem(IProjectItemFactory factory, IProjectItem parent, IProject project)
            : base(parent)
        {
            _factory = factory;
            // A null project is rejected here because GetChildren, Equals and GetHashCode all rely
            // on it.
            _project = project ?? throw new ArgumentNullException(nameof(project));
        }

        public override ProjectItemType ProjectItemType => ProjectItemType.ReferenceCollection;

        public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh = false)
        {
            // Without refresh, later calls return the cached list even if the project's package
            // references have changed.
            if (_children is null || refresh)
            {
                List<IProjectItem> children = new();

                foreach (ProjectPackage package in _project.ReferencedPackages)
                {
                    var dependency = _factory.CreateDependencyProjectItem(this, package);
                    children.Add(dependency);
                }

                _children = children.OrderBy(d => d, Comparer).ToList();
            }
       
            return _children;
        }

        /// <inheritdoc/>
        public override string IconUri => ReferenceCollectionImageUri;

        /// <inheritdoc/>
        public bool Equals(DependencyCollectionProjectItem other)
        {
            return ReferenceEquals(_project, other?._project);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return obj is DependencyCollectionProjectItem item && Equals(item);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Prefixing the type name keeps this hash apart from the project's own hash while
            // staying equal for nodes of the same project.
            return $"{nameof(DependencyCollectionProjectItem)}@{_project.GetHashCode()}".GetHashCode();
        }
}
