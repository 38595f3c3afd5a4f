/*
 * Builds the publish service for standalone use from one static service locator.
 * CreateStandalonePublishService first makes sure ServiceRegistry.RegisterStandalone has run on
 * that locator, then resolves IProjectPushService once and keeps it, so every later call returns
 * the same instance.
 */
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts;
using UiPath.Studio.ProjectPackager.Publish.Services;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public static class ProjectPackagerServiceFactory
{
    /// <summary>
    /// Shared by every caller of this class; both the registrations and the cached push service
    /// come from this one locator.
    /// </summary>
    private static readonly IServiceLocator _serviceLocator = ServiceLocator.New();
    private static IProjectPushService _projectPushService;
    private static bool _initialized;

    public static IProjectPushService CreateStandalonePublishService()
    {
        PerformRegistrations();

        if (_projectPushService == null)
        {
            _projectPushService = _serviceLocator.ResolveType<IProjectPushService>();
        }

        return _projectPushService;
    }

    private static void PerformRegistrations(string passThroughNLogConfig = null)
    {
        // The flag keeps registration to a single run, so repeated calls do not register the
        // services again.
        if (!_initialized)
        {
            ServiceRegistry.RegisterStandalone(_serviceLocator);
            _initialized = true;
        }
    }
}
