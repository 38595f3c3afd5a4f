/*
 * Generates code for object repositories. It returns a directory monitor for a library source path
 * and builds reference syntax for object models under a source name.
 */
using System.Collections.Generic;
using UiPath.Studio.ObjectBrowser.Workflow.Services;
using UiPath.Studio.Plugin.Workflow.Contracts.ObjectBrowser.Models;
using UiPath.Shared;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface IObjectRepositoryCodeGeneratorService : ICodeGeneratorService
{
    LibrarySourceModelDirectoryMonitor GetMonitorSource(string path);

    string GetObjectReferenceSyntax(IEnumerable<ObjectModel> objectModels, string sourceName);

    /// <summary>
    /// Raised before repository changes, with a string-to-string dictionary; its handlers run
    /// asynchronously.
    /// </summary>
    event AsyncEventHandler<Dictionary<string, string>> BeforeObjectRepositoryChanged;
}
