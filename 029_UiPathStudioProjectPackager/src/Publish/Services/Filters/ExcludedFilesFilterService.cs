/*
 * Builds the list of test-related project files that publishing should leave out. It chains three
 * sequences: test case file names from the project model, the mock settings file and mock files
 * reported by the mocking settings reader, and data variation files. The mock part is a lazy
 * iterator, so the reader is queried only when the combined result is enumerated.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.Studio.Workflow.Shared.Mocks.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Filters;

public sealed class ExcludedFilesFilterService : IExcludedFilesFilterService
{
    private readonly IMockingSettingsReader _mockingSettingsReader;
    private readonly IFileSystem _fileSystem;

    public ExcludedFilesFilterService(IMockingSettingsReader mockingSettingsReader, IFileSystem fileSystem)
    {
        _mockingSettingsReader = mockingSettingsReader;
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// Results come in a fixed order: test cases, then mocks, then data variations; repeats across
    /// the three groups are kept.
    /// </summary>
    public IEnumerable<string> GetExcludedTestRelatedFiles(IWorkflowProjectModel projectModel)
    {
        return GetExcludedTestCaseFiles(projectModel)
            .Concat(GetExcludedMocksFiles(projectModel))
            .Concat(GetDataVariations(projectModel));
    }

    private static IEnumerable<string> GetExcludedTestCaseFiles(IWorkflowProjectModel projectModel)
    {
        return projectModel.GetAllFileInfo<TestCaseFileInfo>().Select(item => item.FileName);
    }

    private IEnumerable<string> GetExcludedMocksFiles(IWorkflowProjectModel projectModel)
    {
        // The settings file path is made relative to the project directory, while each mocks file
        // path is yielded as the reader returns it.
        yield return _mockingSettingsReader.GetMockSettingsFilePath(projectModel.Directory).GetPathRelativeTo(projectModel.Directory);

        foreach (var mocksFilePath in _mockingSettingsReader.GetMocksFilePaths(projectModel.Directory))
        {
            yield return mocksFilePath;
        }
    }

    private IEnumerable<string> GetDataVariations(IWorkflowProjectModel projectModel)
    {
        // The variations config file is always excluded, even when no test case names a data
        // variation file.
        string[] excludedDataVariationFilePaths = [_fileSystem.Path.Combine(".variations", "config.json")];
        // Distinct drops repeats when several test cases share one data variation file.
        var variationFiles = projectModel.GetAllFileInfo<TestCaseFileInfo>()
                                ?.Where(info => info.DataVariationFilePath != null)
                                .Select(info => info.DataVariationFilePath)
                                .Distinct();

        return excludedDataVariationFilePaths.Concat(variationFiles);
    }
}
