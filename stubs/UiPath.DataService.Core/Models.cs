// Stands in for the Data Service core models (UiPath.DataService.Core.Models): the entity and the
// choice set a project's entities container holds (027 DataService/EntitiesContainer). Callers
// only hold them in collections, so they carry no members.
namespace UiPath.DataService.Core.Models;

public class Entity
{
}

public class ChoiceSet
{
}
