/*
 * Project tree node grouping the project's referenced web services, located at the "Services"
 * folder in the project directory. Children are created by the factory from ReferencedWebServices,
 * sorted with the inherited Comparer and cached, and a refresh first makes the project reload its
 * web services. Equality requires the same project and children that are equal pairwise, in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ProjectItems;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class WebServiceCollectionProjectItem : ProjectItemBase, IEquatable<WebServiceCollectionProjectItem>
    {
        #region Fields
        protected readonly IProjectItemFactory _factory;
        protected readonly IProject _project;
        private string _location;

        private const string WebServiceCollectionImageUri = "ServiceCollectionIcon";
        #endregion

        public WebServiceCollectionProjectItem(IProjectItem parent, IExtendedFileSystem extendedFileSystem, IProjectItemFactory factory, IProject project)
            : base(parent)
        {
            _factory = factory;
            _project = project ?? throw new ArgumentNullException(nameof(project));
            // Location is fixed here and changes only through the protected setter.
            _location = extendedFileSystem.Path.Combine(project.Directory, "Services");
        }

        public override ProjectItemType ProjectItemType => ProjectItemType.WebServiceCollection;

        public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh)
        {

            if (_children is null |  refresh)
            {
                var children = new List<IProjectItem>();

                // The first build reads ReferencedWebServices as already loaded; only an explicit
                // refresh reloads them, and it does so before the list is read.
                if (refresh)
                {
                    _project.ReloadWebServices();
                }
                foreach (var webService in _project.ReferencedWebServices)
                {
                    var projectItem = _factory.CreateWebServiceProjectItem(this, webService);
                    children.Add(projectItem);
                }

                _children = children.OrderBy(d => d, Comparer).ToList();
            }

            return _children;
        }

        public override string Location
        {
            get => _location;
            protected set => _location = value;
        }

        public override string IconUri => WebServiceCollectionImageUri;

        public bool Equals(WebServiceCollectionProjectItem other)
        {
            if (!object.Equals(_project, other?._project))
            {
                return false;
            }

            // Differing counts, including a null child list on only one side, make the items
            // unequal before the pairwise check.
            if (Children?.Count != other?.Children?.Count)
            {
                return false;
            }

            // Zip pairs children by position, so the same services in a different order compare
            // unequal.
            return Children.Zip(other.Children, (l, r) => l.Equals(r))
                .All(i => i);
        }

        public override bool Equals(object obj)
        {
            var item = obj as WebServiceCollectionProjectItem;
            return item != null && Equals(item);
        }

        /// <summary>
        /// Hashes only the project, which equal items share, so hashing stays consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode() => $"{nameof(DependencyCollectionProjectItem)}@{_project.GetHashCode()}".GetHashCode();
    }
}
