/*
 * Registers the preprocessor's code generator, template workflow generator, workflow builder and
 * writer with the given locator. The dependencies that these types take in their constructors are
 * not registered here.
 */
using UiPath.ActivityPreprocessor.Interfaces;
using UiPath.ActivityPreprocessor.WorkflowBuilder;
using UiPath.Studio.Contracts;
using UiPath.WorkflowProcessor.Common.Services;
using UiPath.WorkflowProcessor.Common.Services.Interfaces;

namespace UiPath.ActivityPreprocessor;

public static class ServiceRegistry
{
    public static void RegisterCommon(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<ICodeGenerator, CodeGenerator>();
        serviceLocator.RegisterType<IExecutionTemplateWorkflowGenerator, ExecutionTemplateWorkflowGenerator>();
        serviceLocator.RegisterType<ITemplatedWorkflowBuilder, TemplatedWorkflowBuilder>();
        serviceLocator.RegisterType<ITemplatedWorkflowWriter, TemplatedWorkflowWriter>();
    }
}
