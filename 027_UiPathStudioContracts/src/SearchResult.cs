/*
 * A serializable search hit with an id, name, description, tags, location, relevance score and
 * optional child results. The shorter constructors chain to the full one, defaulting relevance to
 * 0 and children to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Contracts
{
    [Serializable]
    public class SearchResult
    {
        /// <summary>
        /// Id, name and description must be non-null or ArgumentNullException is thrown. Null tags
        /// become an empty sequence, while locationId and children may stay null.
        /// </summary>
        public SearchResult(SearchResultId id, string name, string description, IEnumerable<string> tags, string locationId, double relevance, SearchResult[] children)
        {
            this.Id = id ?? throw new ArgumentNullException(nameof(id));
            this.Name = name ?? throw new ArgumentNullException(nameof(name));
            this.Description = description ?? throw new ArgumentNullException(nameof(description));
            this.Tags = tags ?? Enumerable.Empty<string>();
            this.Relevance = relevance;
            this.Children = children;
            this.LocationId = locationId;
        }

        public SearchResult(SearchResultId id, string name, string description, IEnumerable<string> tags, string locationId, double relevance)
            : this(id, name, description, tags, locationId, relevance, null)
        {
        }

        public SearchResult(SearchResultId id, string name, string description, IEnumerable<string> tags, string locationId)
            : this(id, name, description, tags, locationId, 0, null)
        {
        }

        /// <summary>
        /// Skips every null check and leaves all properties at their defaults, including null Tags.
        /// </summary>
        public SearchResult()
        {
        }

        public double Relevance { get; set; }

        public SearchResultId Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public IEnumerable<string> Tags { get; set; }

        public string LocationId { get; set; }

        public SearchResult[] Children { get; set; }

        /// <summary>
        /// No constructor sets this, so it is false unless assigned.
        /// </summary>
        public bool IsMultiLine { get; set; }
    }
}
