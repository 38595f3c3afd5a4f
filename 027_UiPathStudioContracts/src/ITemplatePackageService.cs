/*
 * Lists installed project templates, optionally filtered by id and package version, and checks
 * whether a package path holds one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ITemplatePackageService
    {
        Task<IReadOnlyCollection<string>> EnumerateInstalledProjectTemplates(string templateId = null, string packageVersion = null);
        bool ContainsProjectTemplate(string packagePath);
    }
}
