#nullable enable

namespace UiPath.StudioWeb.StudioCommon;

using System.Activities.DesignViewModels;

/// <summary>
/// Service holder.
/// </summary>
public interface IDesignerServiceManager : IServiceProvider, IDesignServices
{
    /// <summary>
    /// Exposes a service out of this class. This is like IServiceContainer.AddService.
    /// </summary>
    /// <typeparam name="T">The service interface we want to expose.</typeparam>
    /// <param name="service">The instance we want to expose.</param>
    /// <returns>Self.</returns>
    IDesignerServiceManager RegisterService<T>(T service);

    /// <summary>
    /// Exposes a service out of this class. This is like IServiceContainer.AddService.
    /// </summary>
    /// <typeparam name="T">The service interface we want to expose.</typeparam>
    /// <param name="service">The instance we want to expose.</param>
    /// <returns>Self.</returns>
    IDesignerServiceManager RegisterService<T>(Func<IServiceProvider, T> service);

    /// <summary>
    /// Instantiates a new instance with the default constructor and registers it as a service.
    /// </summary>
    /// <typeparam name="IT">The type of the service we want to expose.</typeparam>
    /// <typeparam name="T">The concrete type of the service we want to expose.</typeparam>
    /// <param name="parameters">The default constructor parameters.</param>
    /// <returns>Self.</returns>
    IDesignerServiceManager RegisterService<IT, T>(params object[] parameters)
        where T : IT;

    /// <summary>
    /// Adds a service made available by another DesignerServiceManager but not registers with it.
    /// </summary>
    /// <typeparam name="T">The service we want to import from the managed here services.</typeparam>
    /// <param name="serviceProvider">The other service manager.</param>
    /// <returns>Self.</returns>
    IDesignerServiceManager ImportService<T>(IServiceProvider serviceProvider);
}
