/*
 * A refreshable template source tagged with its TemplateSource kind; the typed form enumerates
 * template folders.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ITemplateSource
    {
        TemplateSource SourceType { get; }
        Task Refresh();
    }

    public interface ITemplateSource<TTemplate> : ITemplateSource where TTemplate : ITemplate
    {
        IEnumerable<string> EnumerateTemplateFolders();
    }
}
