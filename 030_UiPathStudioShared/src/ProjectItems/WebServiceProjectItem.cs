/*
 * Project tree node for one referenced web service, named after its namespace and carrying its web
 * document URI. Its only child is a file item for Location when a subclass has set one. Its icon
 * shows the invalid, unresolved or installed state, and equality depends on the name, the document
 * URI and the unique reference.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ProjectItems;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class WebServiceProjectItem : ProjectItemBase, IEquatable<WebServiceProjectItem>
    {
        #region Fields
        private const string InstalledServiceImageUri = "InstalledServiceIcon";
        private const string UnresolvedServiceImageUri = "UnresolvedServiceIcon";
        private const string InvalidServiceImageUri = "InvalidServiceImageIcon";

        private string _location;
        private readonly IProjectItemFactory _factory;
        private readonly string _uniqueReference;
        #endregion

        #region Properties
        public string WebDocumentUri { get; }
        #endregion

        #region Constructors
        public WebServiceProjectItem(IProjectItem parent, IProjectItemFactory factory, ProjectWebService webService) : base(parent)
        {
            _factory = factory;
            // A null service is tolerated: the name becomes empty, and the URI and reference stay
            // null.
            _uniqueReference = webService?.UniqueReference;
            Name = webService?.Namespace ?? string.Empty;
            WebDocumentUri = webService?.WebDocumentUri;
        }
        #endregion

        #region Properties

        public override ProjectItemType ProjectItemType => ProjectItemType.WebService;
        public override string IconUri
        {
            get
            {
                // Invalid takes precedence over unresolved. IsResolved stays false unless a
                // subclass sets it, so a valid base item shows the unresolved icon.
                if (!IsValid) return InvalidServiceImageUri;
                if (!IsResolved) return UnresolvedServiceImageUri;
                return InstalledServiceImageUri;
            }
        }

        public bool IsResolved { get; protected set;  }
        #endregion

        #region Methods
        public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh = false)
        {
            if (_children is null | refresh)
            {
                // Rebuilt on the first call or on refresh; with no Location the list stays empty.
                _children = new List<IProjectItem>();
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
        #endregion

        #region Equality
        public bool Equals(WebServiceProjectItem other)
        {
            var left = (Name, WebDocumentUri, _uniqueReference);
            // Against a null other the tuple holds only nulls, so the result is false whenever
            // Name is not null.
            return left.Equals((other?.Name, other?.WebDocumentUri, other?._uniqueReference));
        }
        public override bool Equals(object obj) => obj is WebServiceProjectItem other && Equals(other);
        /// <summary>
        /// The unique reference is left out, but items equal on all three compared fields still
        /// share a hash.
        /// </summary>
        public override int GetHashCode() => (Name, WebDocumentUri).GetHashCode();
        #endregion
    }
}
