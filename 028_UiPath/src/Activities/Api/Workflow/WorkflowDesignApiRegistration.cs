using System;
using System.Activities.Presentation.Metadata;
using System.Reflection;
using Newtonsoft.Json;
using UiPath.Activities.Api.Workflow.Interfaces;
using UiPath.Shared;
using UiPath.Studio.Activities.Api;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.Plugin.Workflow.Shared.Api;

namespace UiPath.Activities.Api.Workflow
{
    /// <summary>
    /// Provides methods for registering metadata with the Workflow Design API.
    /// </summary>
    public class WorkflowDesignApiRegistration : IWorkflowDesignApiRegistration
    {

        private readonly IWorkflowDesignApi _api;
        
        private const string Initialize = "Initialize";

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowDesignApiRegistration"/> class with the specified API.
        /// </summary>
        /// <param name="api">The Workflow Design API.</param>
        public WorkflowDesignApiRegistration(IWorkflowDesignApi api)
        {
            _api = api;
        }

        /// <summary>
        /// Registers the specified registration metadata with the Workflow Design API.
        /// </summary>
        /// <param name="registerMetadata">The registration metadata to be registered.</param>
        public void Register(IRegisterMetadata registerMetadata)
        {
            if (registerMetadata == null)
            {
                return;
            }

            if (registerMetadata is IRegisterWorkflowDesignApi registerApi)
            {
                Register(registerApi);
                return;
            }

            TryRegisterWithReflection(registerMetadata);
        }

        /// <summary>
        /// Registers the specified full registration metadata with the Workflow Design API.
        /// </summary>
        /// <param name="registerApi">The full registration metadata to be registered.</param>
        public void Register(IRegisterWorkflowDesignApi registerApi)
        {
            if (registerApi == null)
            {
                return;
            }

            registerApi.Initialize(_api);
        }

        /// <summary>
        /// Registers the specified analyzer configuration with the Workflow Design API.
        /// </summary>
        /// <param name="registerAnalyzer">The analyzer configuration to be registered.</param>
        public void Register(IRegisterAnalyzerConfiguration registerAnalyzer)
        {
            if (registerAnalyzer == null)
            {
                return;
            }

            if (_api.WorkflowAnalyzerConfigService == null)
            {
                return;
            }

            registerAnalyzer.Initialize(_api.WorkflowAnalyzerConfigService);
        }

        private void TryRegisterWithReflection(IRegisterMetadata registerMetadata)
        {
            MethodInfo registerMethod = null;
            try
            {
                registerMethod = registerMetadata.GetType().GetMethod(Initialize, BindingFlags.Public | BindingFlags.Instance);
            }
            catch (Exception e)
            {
                e.Trace();
            }

            if (registerMethod != null)
            {
                registerMethod.Invoke(registerMetadata, new object[] { _api });
            }
        }
    }
}
