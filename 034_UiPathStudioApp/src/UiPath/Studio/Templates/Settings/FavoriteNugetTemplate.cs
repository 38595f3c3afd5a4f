/*
 * A favorite template of the NuGet kind, carrying display details the base type lacks: a
 * description, an icon location, a name and whether it is localized.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace UiPath.Studio.Templates.Settings
{
    public sealed class FavoriteNugetTemplate : FavoriteTemplate
    {
        public FavoriteNugetTemplate(string id, bool isPinned) : base(id, isPinned)
        {
        }

        public FavoriteNugetTemplate()
        {
        }

        public string Description { get; set; }

        public Uri IconUri { get; set; }

        public string Name { get; set; }

        public bool IsLocalized { get; set; }
    }
}
