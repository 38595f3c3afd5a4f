/*
 * Lists the tags and ids a factory declares itself compatible with.
 */
namespace UiPath.Studio.Contracts
{
    public interface IFactoryCompatibility
    {
        string[] GetCompatibleTags();

        string[] GetCompatibleIds();
    }
}
