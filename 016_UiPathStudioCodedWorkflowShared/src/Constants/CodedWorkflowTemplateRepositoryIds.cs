namespace UiPath.Studio.CodedWorkflow.Shared.Constants;

/// <summary>
/// Constants repository
/// </summary>
public static class CodedWorkflowTemplateRepositoryIds
{
    /// <summary>
    /// The NuGet package new code file template id
    /// </summary>
    public const string NewCodeFileTemplateId = "uipath.codedworkflows.codefile";

    /// <summary>
    /// The new coded workflow template id
    /// </summary>
    public const string NewCodedWorkflowTemplateId = "uipath.codedworkflows.workflow";

    /// <summary>
    /// The new coded test case template id
    /// </summary>
    public const string NewCodedTestCaseTemplateId = "uipath.codedworkflows.testcase";
    /// <summary>
    /// The create test case from coded workflow template id
    /// </summary>
    public const string CreateTestCaseFromCodedWorkflowId = "uipath.codedworkflows.createTestCase";

    /// <summary>
    /// The new coded test case from manual template id
    /// </summary>
    public const string NewCodedTestCaseFromManualId = "uipath.codedworkflows.testcasefrommanual";

    /// <summary>
    /// The generated coded test case from manual template id
    /// </summary>
    public const string GeneratedCodedTestCaseFromManualId = "uipath.codedworkflows.generatedtestcasefrommanual";
}
