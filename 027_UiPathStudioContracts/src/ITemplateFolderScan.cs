/*
 * Tells whether a given folder contains a template.
 */
namespace UiPath.Studio.Contracts
{
    public interface ITemplateFolderScan
    {
        bool ContainsTemplate(string folder);
    }
}
