/*
 * Maps template file infos to a hash set of template models, so equal models appear only once.
 */
using UiPath.Analyzer.Shared;
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Studio.Plugin.Workflow.WorkflowAnalyzer;

public interface ITemplateFileInfoToTemplateModelMapper
{
    HashSet<TemplateModel> MapTemplateModels(IEnumerable<TemplateFileInfo> templatesFileInfo);
}
