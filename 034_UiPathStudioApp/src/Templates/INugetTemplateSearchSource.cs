/*
 * A template search source that also returns feeds for given source keys and can invalidate them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.App.PackageExplorer;
namespace UiPath.Studio.App.Templates;

public interface INugetTemplateSearchSource : ITemplateSearchSource
{
    Task<IEnumerable<IFeed>> GetFeeds(string[] sourceKeys);

    void InvalidateFeeds();
}
