/*
 * Lists project files in groups: all files, compilable user-written files, internal generated
 * files, connection files, and all or missing generated files. It also returns mock generated
 * files keyed by string and tells whether a path is outside a project.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Enums;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowFileSystemService
{
    IList<string> GetAllProjectFiles(string projectDirectory, string filters = "*.cs");

    IList<string> GetCompilableUserDefinedProjectFiles(string projectDirectory, string filters = "*.cs");

    IList<string> GetInternalGeneratedCompilableFiles(string projectDirectory);

    IList<string> GetConnectionFiles(string projectDirectory);

    IList<string> GetAllGeneratedFiles(string projectDirectory);

    IList<string> GetMissingGeneratedFiles(string projectDirectory);

    bool IsNotPartOfProject(string path, string projectDirectory);

    Dictionary<string, string> GetMockGeneratedCompilableFiles(string projectDirectory, string projectName);
}
