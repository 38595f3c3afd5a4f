/*
 * A favorite template of the legacy kind that adds nothing to the base type; both constructors
 * simply pass through.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace UiPath.Studio.Templates.Settings
{
    public sealed class FavoriteLegacyTemplate : FavoriteTemplate
    {
        public FavoriteLegacyTemplate(string id, bool isPinned) : base(id, isPinned)
        {
        }

        public FavoriteLegacyTemplate()
        {
        }
    }
}
