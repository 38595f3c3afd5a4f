/*
 * Outcomes of a serializability check, from null input to serializable.
 */
namespace UiPath.Studio.RulesLibrary.Rules.Extensions
{
    internal enum IsSerializableResult
    {
        InputIsNull,
        FailedToResolveType,
        CannotDetermine,
        NotSerializable,
        Serializable
    }
}
