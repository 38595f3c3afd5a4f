// Stand-in for the robot activities API package: where an activity finds the services of the
// robot that runs it (the executor runtime, the workflow runtime). The host registers them.
using System.Collections.Concurrent;
using UiPath.Activities.Api.Base;

namespace UiPath.Robot.Activities.Api
{
    public interface IExecutorRuntime
    {
        IAccessProvider AccessProvider { get; }
    }

    public sealed class ServiceResolver
    {
        private readonly ConcurrentDictionary<Type, object> _services = new ConcurrentDictionary<Type, object>();

        public static ServiceResolver Default { get; } = new ServiceResolver();

        public void Register<T>(T service) where T : class => _services[typeof(T)] = service;

        /// <summary>The registered service, or null where the host registered none.</summary>
        public T Resolve<T>() where T : class => _services.TryGetValue(typeof(T), out var service) ? (T)service : null;
    }
}
