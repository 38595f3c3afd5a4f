/*
 * Represents one referenced web service as a tree node named after its namespace. The icon
 * reflects validity and IsResolved, which starts false and can be set only from this class or
 * subclasses. The children hold at most one file node for the location, which is likewise set only
 * through the protected Location setter. Equality covers name, document URI and unique reference.
 */
using System;
using System.Collections.Generic;
using UiPath.Studio.App.Desktop.ProjectItems.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.App.Desktop.ProjectItems;

public class WebServiceProjectItem : ProjectItemBase, IEquatable<WebServiceProjectItem>
{
    private const string InstalledServiceImageUri = "InstalledServiceIcon";
    private const string UnresolvedServiceImageUri = "UnresolvedServiceIcon";
    private const string InvalidServiceImageUri = "InvalidServiceImageIcon";

    private string _location;

    private readonly IProjectItemFactory _factory;
    private readonly string _uniqueReference;

    public string WebDocumentUri { get; }

    public WebServiceProjectItem(
        IProjectItem parent,
        IProjectItemFactory factory,
        IWebServiceReference webService)
        : base(parent)
    {
        _factory = factory;
        _uniqueReference = webService.UniqueReference;
        // A null namespace gives an empty name, so Name is non-null for the equality check below.
        Name = webService?.Namespace ?? string.Empty;
        WebDocumentUri = webService?.WebDocumentUri;
    }

    public override ProjectItemType ProjectItemType => ProjectItemType.WebService;

    public override string IconUri
    {
        get
        {
            if (!IsValid)
            {
                return InvalidServiceImageUri;
            }

            return IsResolved ? InstalledServiceImageUri : UnresolvedServiceImageUri;
        }
    }

    public bool IsResolved { get; protected set; }

    public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh = false)
    {
        if (_children == null | refresh)
        {
            // The capacity is 1 because at most the location's file node is added; an empty or
            // null location gives no children.
            _children = new List<IProjectItem>(1);
            if (!string.IsNullOrEmpty(_location))
            {
                _children.Add(_factory.CreateFileProjectItem(this, _location));
            }
        }

        return _children;
    }

    public override string Location
    {
        get => _location;
        protected set => _location = value;
    }

    public bool Equals(WebServiceProjectItem other)
    {
        // With a null other, the right side is three nulls; while Name holds the non-null value
        // set by the constructor, the result is false.
        return (Name, WebDocumentUri, _uniqueReference) == (other?.Name, other?.WebDocumentUri, other?._uniqueReference);
    }

    public override bool Equals(object obj)
    {
        return obj is WebServiceProjectItem wspi && Equals(wspi);
    }

    /// <summary>
    /// Hashes a subset of the fields that Equals compares, so equal items always share a hash.
    /// </summary>
    public override int GetHashCode() => (Name, WebDocumentUri).GetHashCode();
}
