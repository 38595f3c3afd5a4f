/*
 * Base for Studio plugins: Activate runs a fixed sequence of overridable steps. It first calls
 * Initialize and RegisterFactories, then, only when the application is not in command-line mode,
 * registers executors, UI services, templates, tools and validators, and finally builds the UI.
 * Subclasses override just the steps they need; every step but Initialize defaults to doing
 * nothing.
 */
using System;


namespace UiPath.Studio.Contracts
{
    public abstract class PluginBase
        : IStudioPlugin
    {
        #region Fields

        protected readonly IApplicationInfoService _applicationInfoService;

        #endregion Fields

        #region Constructors

        public PluginBase(IApplicationInfoService applicationInfoService)
        {
            _applicationInfoService = applicationInfoService;
        }

        #endregion Constructors

        #region Methods

        protected abstract void Initialize();

        protected virtual void ConstructUI()
        {
        }

        protected virtual void ConstructUIServices()
        {
        }

        protected virtual void RegisterExecutors()
        {
        }

        protected virtual void RegisterFactories()
        {
        }

        protected virtual void RegisterTools()
        {
        }

        protected virtual void RegisterValidators()
        {
        }

        protected virtual void RegisterTemplates()
        {
        }

        #endregion Methods

        #region IStudioPlugin Implementation

        public abstract string Key { get; }

        public abstract string Name { get; }

        public abstract Version Version { get; }

        public virtual void Activate()
        {
            this.Initialize();
            this.RegisterFactories();

            // Command-line sessions stop here, so anything set up in the later steps is
            // unavailable to them; what headless runs need belongs in Initialize or
            // RegisterFactories.
            if (this._applicationInfoService.IsCommandLine)
            {
                return;
            }

            this.RegisterExecutors();
            this.ConstructUIServices();
            this.RegisterTemplates();
            this.RegisterTools();
            this.RegisterValidators();
            this.ConstructUI();
        }

        public abstract void Dispose();

        #endregion IStudioPlugin Implementation
    }
}
