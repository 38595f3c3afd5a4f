/*
 * Records URI strings in a thread-safe set keyed by the text of the parsed Uri, so different
 * spellings of one URI can match. Strings that fail to parse are ignored by Register and reported
 * as not registered.
 */
using System;
using System.Collections.Concurrent;

namespace UiPath.Studio.App.Collections
{
    public sealed class ConcurrentUriRegistry
    {
        private readonly ConcurrentDictionary<string, bool> _registeredUris = new ConcurrentDictionary<string, bool>();
        public int Count => _registeredUris.Count;

        public void Register(string uri)
        {
            if(Uri.TryCreate(uri, UriKind.RelativeOrAbsolute, out Uri key))
            {
                _registeredUris.TryAdd(key.ToString(), true);
            }
        }

        public bool IsRegistered(string uri)
        {
            return Uri.TryCreate(uri, UriKind.RelativeOrAbsolute, out Uri key) && _registeredUris.ContainsKey(key.ToString());
        }
    }
}
