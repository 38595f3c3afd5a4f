/*
 * Resolves icon keys to frozen WPF drawings by asking a list of resource converters in order and
 * caching each hit by key. DrawingImage and DrawingBrush results have separate caches. The theme's
 * icon resources are registered first in the constructor, and more resource URIs can be added or
 * removed at run time. Lookups that miss or throw are traced where needed and return null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Converters;

namespace UiPath.Studio.Shared.Services
{
    public class ResourceIconsService : IResourceIconsService
    {
        public ResourceIconsService(IThemeResourceService themeService)
        {
            // Field initializers run before this body, so the list already exists here. The theme
            // converter goes first and wins over any source added later for the same key.
            _imageConverters.Add(new ResourceToImageConverter(new Uri(themeService.GetIconsUri())));
        }

        public void AddResourceUri(Uri resourceUri)
        {
            var newConverter = new ResourceToImageConverter(resourceUri);
            _imageConverters.Add(newConverter);
        }

        public DrawingBrush GetBrushFromKey(string key)
        {
            try
            {
                // A null key makes ContainsKey throw; the catch traces it and the method returns
                // null. Misses are not cached, so an unknown key walks every converter on each
                // call.
                if (_drawingBrushCache.ContainsKey(key))
                {
                    return _drawingBrushCache[key];
                }

                foreach (var converter in _imageConverters)
                {
                    // The key goes in as the converter parameter with a null value. Any result
                    // other than a DrawingImage counts as a miss, and the next converter is tried.
                    if (converter.Convert(null, null, key, null) is DrawingImage icon)
                    {
                        var drawingBrush = new DrawingBrush(icon.Drawing);
                        // Freezing makes the brush immutable, so one cached instance can be shared
                        // and read from any thread.
                        if (drawingBrush != null && drawingBrush.CanFreeze)
                        {
                            drawingBrush.Freeze();
                        }

                        // Hits stay cached even if the converter that produced them is removed
                        // later, so RemoveResourceUri doesn't affect keys already looked up.
                        _drawingBrushCache.Add(key, drawingBrush);
                        return drawingBrush;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            return null;
        }

        public DrawingImage GetDrawingImageFromKey(string key)
        {
            try
            {
                if (_drawingImageCache.ContainsKey(key))
                {
                    return _drawingImageCache[key];
                }

                foreach (var converter in _imageConverters)
                {
                    if (converter.Convert(null, null, key, null) is DrawingImage icon)
                    {
                        // The converter's own DrawingImage is frozen and cached as it is, so every
                        // caller asking for this key gets the same instance.
                        if (icon != null && icon.CanFreeze)
                        {
                            icon.Freeze();
                        }

                        _drawingImageCache.Add(key, icon);
                        return icon;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            return null;
        }

        public void RemoveResourceUri(Uri resourceUri)
        {
            // Uri == compares by value, so any converter built from an equal URI is removed, the
            // theme's included.
            _imageConverters.RemoveAll(r => r.ResourceUri == resourceUri);
        }

        [Conditional("DEBUG")]
        private void AssertDispatcherThread()
        {
            Application.Current.Dispatcher.VerifyAccess();
        }

        private readonly List<ResourceToImageConverter> _imageConverters = new List<ResourceToImageConverter>();
        private readonly Dictionary<string, DrawingImage> _drawingImageCache = new Dictionary<string, DrawingImage>();
        private readonly Dictionary<string, DrawingBrush> _drawingBrushCache = new Dictionary<string, DrawingBrush>();
    }
}
