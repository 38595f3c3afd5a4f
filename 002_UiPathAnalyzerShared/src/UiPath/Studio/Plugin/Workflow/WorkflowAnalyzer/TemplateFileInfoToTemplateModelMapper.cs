/*
 * Converts template file infos into TemplateModel objects and classes each one as Test, Execution
 * or Other by its runtime type.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Analyzer.Shared;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Studio.Activities.Api.Analyzer.InspectionObjects;
using UiPath.Studio.Plugin.Workflow.WorkflowAnalyzer;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Plugin.Workflow.WorkflowAnalyzer;

public sealed class TemplateFileInfoToTemplateModelMapper : ITemplateFileInfoToTemplateModelMapper
{
    public HashSet<TemplateModel> MapTemplateModels(IEnumerable<TemplateFileInfo> templatesFileInfo)
    {
        // Null input returns null rather than an empty set, so callers must check for it.
        if (templatesFileInfo == null)
            return null;

        // TemplateModel does not override equality, so the set compares by reference and holds one
        // new model per input item, duplicates included.
        return templatesFileInfo.Select(t => Map(t)).ToHashSet();
    }

    private TemplateModel Map(TemplateFileInfo fileInfo)
    {
        var model = new TemplateModel
        {
            Path = fileInfo.FileName,
        };

        // The test case check runs first, so a file info that matched both types would be classed
        // as Test. Only tests get a DataVariation, normalized by EnforcePrimaryDirectorySeparator;
        // all other models leave it null.
        if (fileInfo is TestCaseTemplateFileInfo testCaseFile)
        {
            model.Type = TemplateType.Test;
            model.DataVariation = testCaseFile.DataVariationFilePath.EnforcePrimaryDirectorySeparator();
        }
        else if (fileInfo is ExecutionTemplateFileInfo)
            model.Type = TemplateType.Execution;
        else
            model.Type = TemplateType.Other;

        return model;
    }
}
