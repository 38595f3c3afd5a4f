/*
 * Declares how coded workflow files are found in a project, which ones each test case invokes, and
 * which files a given source depends on.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowDiscoveryService
{
    /// <summary>
    /// Maps each string key to a set of invoked workflow names. queriedFiles defaults to null, so
    /// callers may omit it.
    /// </summary>
    Dictionary<string, HashSet<string>> GetInvokedCodedWorkflowsByTestCase(string projectDirectory,
        IReadOnlyCollection<string> queriedFiles = null);

    IEnumerable<string> GetAllCodedWorkflowFiles(string projectDirectory, bool asRelativePath = false);

    IEnumerable<string> GetDependencies(string projectDirectory, CodeSourceFile source);
}
