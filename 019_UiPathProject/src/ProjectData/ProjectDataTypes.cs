/*
 * Holds shared enums that classify a project: workflow serialization format, output type, profile,
 * PipType and execution engine. It also holds the IEntitiesStore contract and an internal
 * project-type enum.
 */
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Project.ProjectData
{
    public enum WorkflowSerialization
    {
        DataContract,
        NewtonsoftJson,
        XAML,
        NativeXAML
    }

    /// <summary>
    /// Members have no explicit values, so they number from zero in order (Process = 0, Library =
    /// 1); inserting a member shifts any value stored as a number.
    /// </summary>
    public enum OutputType
    {
        Process,
        Library,
        Tests,
        LegacyProcess,
        TestAutomationProcess
    }

    public enum ProjectProfile
    {
        Development,
        Business,
        Unknown,
        StudioX,
        Rpa
    }

    public enum PipType
    {
        ChildSession,
        SecondaryDesktop,
    }

    public enum ExecutionEngine
    {
        Workflow,
        CommandLine,
        Robot
    }

    /// <summary>
    /// ServiceDocument and Namespace are read-only, while AssemblyName, UniqueReference and
    /// DataPath can be set after creation.
    /// </summary>
    public interface IEntitiesStore
    {
        string ServiceDocument { get; }

        string Namespace { get; }

        string AssemblyName { get; set; }

        string UniqueReference { get; set; }

        string DataPath { get; set; }
    }

    /// <summary>
    /// Defines what type of workflow project this is based on metadata
    /// </summary>
    internal enum WorkflowProjectType
    {
        Workflow,
        Library,
        Business,
        CommandLine
    }
}
