/*
 * Abstract base for search result identifiers, carrying a settable string Id.
 */
using System;

namespace UiPath.Studio.Contracts
{
    [Serializable]
    public abstract class SearchResultId
    {
        protected SearchResultId()
        {
        }

        public string Id
        {
            get;
            set;
        }
    }
}
