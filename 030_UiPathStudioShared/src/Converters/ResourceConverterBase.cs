/*
 * Base for converters that turn a key into a resource of type T. Convert builds a search string,
 * asks a ResourceLocator for the resource and passes it through Map, and each of these steps can
 * be overridden. The locator is rebuilt whenever ResourceUri is assigned.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;

namespace UiPath.Studio.Shared.Converters
{
    public abstract class ResourceConverterBase<T> : IValueConverter
    {
        private ResourceLocator _resourceLocator;
        private Uri _resourceUri;

        protected ResourceConverterBase(Uri resourceUri)
        {
            // Assigning through the property calls the virtual OnResourceUriChanged before the
            // derived constructor body runs, so overrides see only field initializers.
            ResourceUri = resourceUri;
        }

        protected ResourceConverterBase()
        {
            _resourceLocator = new ResourceLocator();
        }

        public Uri ResourceUri
        {
            get { return _resourceUri; }
            set
            {
                _resourceUri = value;
                OnResourceUriChanged(value);
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Only the case where both are null short-circuits; a null value with a parameter
                // still searches by the parameter.
                if (parameter == null && value == null)
                {
                    return null;
                }

                string searchString = GetSearchString(value, parameter);
                T resource = GetResource(searchString);
                
                return Map(resource);
            }
            catch (Exception ex)
            {
                // Lookup failures are traced, and the target gets null instead of an exception.
                Trace.TraceError(ex.ToString());
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        protected virtual void OnResourceUriChanged(Uri uri) => _resourceLocator = new ResourceLocator(uri);

        /// <summary>
        /// The parameter takes precedence over the value; for example, parameter "Warn" with value
        /// Error searches for "Warn".
        /// </summary>
        protected virtual string GetSearchString(object value, object parameter) => parameter?.ToString() ?? value.ToString();

        protected virtual T GetResource(string searchString) => _resourceLocator.GetFromKey<T>(searchString);

        protected virtual object Map(T resource) => resource;
    }
}
