/*
 * Project tree node that groups the project's package references. Each referenced package becomes
 * a child created by the factory, sorted with the inherited Comparer and cached until a refresh is
 * requested. Equality and hashing depend only on the project, so two collection nodes for the same
 * project compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ProjectItems;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class DependencyCollectionProjectItem : ProjectItemBase, IEquatable<DependencyCollectionProjectItem>
    {
        #region Fields

        protected readonly IProjectItemFactory _factory;
        protected readonly IProject _project;

        private const string ReferenceCollectionImageUri = "ProjectDependenciesNode";

        #endregion

        public DependencyCollectionProjectItem(IProjectItemFactory factory,
            IProjectItem parent,
            IProject project) : base(parent)
        {
            _factory = factory;
            _project = project ?? throw new ArgumentNullException(nameof(project));
        }

        public override ProjectItemType ProjectItemType => ProjectItemType.DependencyCollection;

        public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh)
        {
            // Builds on the first call or on refresh; otherwise the cached list is returned even
            // if ReferencedPackages has changed since.
            if (_children is null | refresh)
            {
                var children = new List<IProjectItem>();

                foreach (var projectPackage in _project.ReferencedPackages)
                {
                    var projectItem = _factory.CreateDependencyProjectItem(this, projectPackage);
                    children.Add(projectItem);
                }

                _children = children.OrderBy(d => d, Comparer)
                    .ToList();
            }
            return _children;
        }

        public override string IconUri => ReferenceCollectionImageUri;

        /// <summary>
        /// Compares project references, and the constructor guarantees a non-null project, so a
        /// null other yields false.
        /// </summary>
        public bool Equals(DependencyCollectionProjectItem other) => (_project == other?._project);
        public override bool Equals(object obj)
        {
            var item = obj as DependencyCollectionProjectItem;
            if (item is null)
            {
                return false;
            }

            return Equals(item);
        }

        /// <summary>
        /// Mixing in the type name keeps this hash apart from the project's own hash, while equal
        /// items still hash alike.
        /// </summary>
        public override int GetHashCode() => $"{nameof(DependencyCollectionProjectItem)}@{_project.GetHashCode()}".GetHashCode();
    }
}
