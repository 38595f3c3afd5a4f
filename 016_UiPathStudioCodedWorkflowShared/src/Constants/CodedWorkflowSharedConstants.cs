/*
 * Holds fixed names shared by the coded-workflow tooling: the workflow and test-case attribute
 * names in full and short form, the file names of generated sources and of the design-time cache,
 * the design-time build folder, and the class names of generated types.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Constants
{
    public class CodedWorkflowSharedConstants
    {
        /// <summary>
        /// Each attribute name comes in a full and a short form because C# lets an attribute be
        /// written with or without its Attribute suffix, so code matching attribute names in source
        /// can check both.
        /// </summary>
        public const string EntryPointMethodAttribute = "WorkflowAttribute";
        public const string EntryPointMethodAttributeShortName = "Workflow";
        public const string TestCaseMethodAttribute = "TestCaseAttribute";
        public const string TestCaseMethodAttributeShortName = "TestCase";
        public const string CodedWorkflowsServicesFile = "CodedWorkflow.cs";
        public const string CodedWorkflowsObjectRepositoryFile = "ObjectRepository.cs";
        public const string CodedWorkflowsRunWorkflowExtensionFile = "WorkflowRunnerService.cs";
        public const string DesignTimeBuildBasePath = ".dt";
        public const string CodedWorkflowsDesignTimeCacheFile = "cache.json";
        public const string CodedWorkflowsConnectionsManagerFile = "ConnectionsManager.cs";
        public const string CodedWorkflowsISConnectionsManagerFile = "ISConnections.cs";
        public const string CodedWorkflowsConnectionsFactoryFile = "ConnectionsFactory.cs";
        public const string CodedWorkflowsServicesClassName = "CodedWorkflow";
        public const string CodedWorkflowsObjectRepositoryClassName = "ObjectRepository";
        public const string CodedWorkflowsRunWorkflowExtensionClassName = "WorkflowRunnerService";
        public const string CodedWorkflowsConnectionsManagerClassName = "ConnectionsManager";
        public const string CodedWorkflowsConnectionsFactoryClassName = "ConnectionsFactory";
    }
}
