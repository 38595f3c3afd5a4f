/*
 * Groups a project's referenced web services under one tree node located at the project's Services
 * folder. Its children are one factory-made node per web service, sorted by the inherited
 * comparer. They are built on first use and rebuilt on refresh, after the project reloads its
 * services. Equality compares the project and the child nodes in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.App.Desktop.ProjectItems.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.FileSystem;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.App.Desktop.ProjectItems;

public sealed class WebServiceCollectionProjectItem : ProjectItemBase, IEquatable<WebServiceCollectionProjectItem>
{
    private const string WebServiceCollectionImageUri = "ServiceCollectionIcon";

    private string _location;

    private readonly IProjectItemFactory _factory;
    private readonly IProject _project;

    public WebServiceCollectionProjectItem(
        IProjectItem parent,
        IExtendedFileSystem extendedFileSystem,
        IProjectItemFactory factory,
        IProject project)
        : base(parent)
    {
        _factory = factory;
        _project = project ?? throw new ArgumentNullException(nameof(project));
        _location = extendedFileSystem.Path.Combine(project.Directory, "Services");
    }

    public override ProjectItemType ProjectItemType => ProjectItemType.WebServiceCollection;

    public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh)
    {
        // Unlike the base method, this override has no default for refresh. Calls through a
        // base-typed reference, such as the Children property, still pass false.
        if (_children == null | refresh)
        {
            var children = new List<IProjectItem>();
            if (refresh)
            {
                // Only a refresh asks the project to reload; a first build reads the current list.
                _project.ReloadWebServices();
            }

            foreach (var webService in _project.ReferencedWebServices)
            {
                var packageProjectItem = _factory.CreateWebServiceProjectItem(this, webService);

                children.Add(packageProjectItem);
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

        // Reading Children on either side builds that item's child list if it is not built yet. A
        // null other already fails the project check above, because the constructor rejects a null
        // project.
        if (Children?.Count != other?.Children?.Count)
        {
            return false;
        }

        if (other is null)
        {
            return false;
        }

        return Children.Zip(other.Children, (l, r) => l.Equals(r)).All(i => i);
    }

    public override bool Equals(object obj) => obj is WebServiceCollectionProjectItem dpi && Equals(dpi);

    /// <summary>
    /// Built only from a fixed string and the project's hash, so items that compare equal through
    /// the same project share a hash.
    /// </summary>
    public override int GetHashCode() => $"{"DependencyCollectionProjectItem"}@{_project.GetHashCode()}".GetHashCode();
}
