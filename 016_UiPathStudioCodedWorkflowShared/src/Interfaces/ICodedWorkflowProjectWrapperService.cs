/*
 * Lists the test cases of a project directory, taken from project metadata.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowProjectWrapperService
{
    IEnumerable<string> GetTestCasesFromMetadata(string projectDirectory);
}
