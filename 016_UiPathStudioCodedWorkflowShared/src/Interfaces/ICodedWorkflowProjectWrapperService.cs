using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Wrappers;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowProjectWrapperService
{
    IEnumerable<string> GetTestCasesFromMetadata(string projectDirectory);
}
