// Stand-in for System.Activities.Presentation.EditingContext and its ServiceManager (workflow designer).
namespace System.Activities.Presentation
{
    public class EditingContext
    {
        public ServiceManager Services { get; } = new ServiceManager();
    }

    public class ServiceManager
    {
        private readonly Dictionary<Type, object> _services = new();

        public object GetService(Type serviceType) => _services.TryGetValue(serviceType, out var service) ? service : null;

        public TServiceType GetService<TServiceType>() => (TServiceType)GetService(typeof(TServiceType));

        /// <summary>
        /// Republishing a type replaces it here; the designer's ServiceManager throws instead.
        /// </summary>
        public void Publish<TServiceType>(TServiceType serviceInstance) => _services[typeof(TServiceType)] = serviceInstance;
    }
}
