/*
 * Returns rename information text as a string from one parameterless method.
 */
namespace UiPath.Studio.Contracts
{
    public interface IRenameInfoText
    {
        string GetRenameInfoText();
    }
}
