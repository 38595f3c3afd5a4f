/*
 * Stores the template picker's filter, prerelease choice and pinned favorites; the two pinned
 * arrays stay null until assigned.
 */
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Shared.Settings;
using Newtonsoft.Json;

namespace UiPath.Studio.Templates.Settings
{
    public sealed class TemplateSettings
    {
        public string FilterId { get; set; }

        public bool HasCustomFavorites { get; set; }

        public bool IncludePrerelease { get; set; }

        public FavoriteLegacyTemplate[] PinnedLegacy { get; set; }

        public FavoriteNugetTemplate[] PinnedNuget { get; set; }
    }
}
