/*
 * Wraps a WPF resource dictionary and reads typed values from it by key. It uses either a
 * dictionary loaded from a URI or the running application's resources. Lookups never throw: a
 * missing key, a wrong type or any other error gives the type's default value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace UiPath.Studio.Shared
{
    public class ResourceLocator
    {
        private readonly ResourceDictionary _resourceDictionary;
        /// <summary>
        /// Static cache shared by every instance, so a URI's dictionary is loaded from its Source
        /// only once per process and later locators reuse it.
        /// </summary>
        private static readonly Dictionary<Uri, ResourceDictionary> _uriToResourceDictionaries = new Dictionary<Uri, ResourceDictionary>();

        public ResourceLocator(Uri resourceUri)
        {
            _uriToResourceDictionaries.TryGetValue(resourceUri, out _resourceDictionary);
            if (_resourceDictionary == null)
            {
                _resourceDictionary = new ResourceDictionary {Source = resourceUri};
                _uriToResourceDictionaries[resourceUri] = _resourceDictionary;
            }
        }

        public ResourceLocator()
        {
            // With no running Application, this falls back to an empty dictionary, and every
            // lookup then returns default.
            _resourceDictionary = Application.Current?.Resources ?? new ResourceDictionary();
        }

        public T GetFromKey<T>(string key)
        {
            try
            {
                if (!_resourceDictionary.Contains(key))
                {
                    return default;
                }

                // If the stored value is not a T, this cast throws. The catch below traces the
                // error and returns default instead.
                var item = (T)_resourceDictionary[key];
                // Freezing makes a Freezable such as a brush read-only and readable from other
                // threads. Objects that cannot be frozen are returned as they are.
                if (item is Freezable freezable)
                {
                    if (freezable.CanFreeze)
                    {
                        freezable.Freeze();
                    }
                }

                return item;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return default;
            }
        }
    }
}
