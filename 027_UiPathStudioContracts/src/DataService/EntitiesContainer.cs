/*
 * Records that group data service entities and choice sets; the typed variant adds a map from name
 * to Type. As records, they compare by value. EntityTypes starts as an empty immutable dictionary
 * rather than null.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using UiPath.DataService.Core.Models;

namespace UiPath.Studio.Contracts.DataService
{
    public record EntitiesContainer
    {
        public IReadOnlyCollection<Entity> Entities { get; set; }
        public IReadOnlyCollection<ChoiceSet> ChoiceSets { get; set; }
    }

    public record TypedEntitiesContainer : EntitiesContainer
    {
        public ImmutableDictionary<string, System.Type> EntityTypes { get; set; } = System.Collections.Immutable.ImmutableDictionary.Create<string, System.Type>();
    }
}
