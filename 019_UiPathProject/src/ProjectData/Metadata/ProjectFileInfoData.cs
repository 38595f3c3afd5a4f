namespace UiPath.Project.ProjectData.Metadata
{
    public enum EditingStatus
    {
        InProgress,
        Publishable,
        NotSpecified,
        Created,
        Edited,
        Document,
        Draft,
        Ready,
        Finalized,
        PublishContent,
        Disabled
    }

    public enum ExecutionTemplateType
    {
        Local,        // path to local *.*proj that will define the execution behaviour
        BuiltIn,      // requires License or Community edition - the behaviour is already defined into the studio
        Package,       // path to the published package and the full path to the *.*proj into it
        PackageFileTemplate, // path to the singular compiled file inside the runtime
        Api,
        Web,
        REFramework,
        REFrameworkFromPackage
    }

    /// <summary>
    /// Defines the type of the document. It is not tide to any specific extension 
    /// </summary>
    public enum WorkflowDocumentType
    {
        Generic,
        AutopilotGenerated,
        Sequence,
        Flowchart,
        StateMachine,
        GlobalHandler,
        TestCase,
        ExecutionTemplate,
        CodedTestCase
    }

    public enum TestCaseType
    {
        TestCase,
        TestDataSetup
    }

    public interface IHasEditingStatus
    {
        EditingStatus EditingStatus { get; }
    }

    public interface IHasDataVariation
    {
        string DataVariationFilePath { get; set; }
    }

    public interface IHasExecutionTemplate
    {
        string ExecutionTemplatePath { get; set; }
        ExecutionTemplateType? ExecutionTemplateType { get; set; }
        bool? ExecutionTemplateInvokeIsolated { get; set; }
    }
}
