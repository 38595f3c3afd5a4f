/*
 * Returns localized strings by name; resource managers can be added to it.
 */
using System.Resources;

namespace UiPath.Studio.App.Templates;

public interface ITemplateLocalizerService
{
    string GetLocalizedString(string name);
    void AddResourceManager(ResourceManager resourceManager);
}
