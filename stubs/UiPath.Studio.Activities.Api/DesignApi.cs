// Stand-in for the activities API package: the design API that an activity package's registration
// type receives, and the registration entry points the IDE calls by reflection.
using UiPath.Studio.Activities.Api.Analyzer;

namespace UiPath.Studio.Activities.Api
{
    public interface IWorkflowDesignApi
    {
        /// <summary>Where the package registers its analyzer rules; null where analysis is off.</summary>
        IAnalyzerConfigurationService WorkflowAnalyzerConfigService { get; }
    }

    public interface IRegisterWorkflowDesignApi
    {
        void Initialize(IWorkflowDesignApi api);
    }

    public interface IRegisterAnalyzerConfiguration
    {
        void Initialize(IAnalyzerConfigurationService workflowAnalyzerConfigService);
    }

    /// <summary>An activity package's factory of activity instances; the IDE finds its implementations by reflection.</summary>
    public interface IActivityFactory
    {
    }
}
