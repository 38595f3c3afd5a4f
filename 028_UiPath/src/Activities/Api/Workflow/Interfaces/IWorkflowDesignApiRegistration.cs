/*
 * Three Register overloads let one registration object add designer metadata, workflow design APIs
 * and analyzer configuration through separate registrars.
 */
using System.Activities.Presentation.Metadata;

using UiPath.Studio.Activities.Api;

namespace UiPath.Activities.Api.Workflow.Interfaces
{
    public interface IWorkflowDesignApiRegistration
    {
        void Register(IRegisterMetadata registerMetadata);

        void Register(IRegisterWorkflowDesignApi registerApi);

        void Register(IRegisterAnalyzerConfiguration registerAnalyzer);
    }
}
