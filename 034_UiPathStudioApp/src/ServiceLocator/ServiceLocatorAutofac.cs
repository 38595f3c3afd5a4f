/*
 * Wraps Autofac behind IServiceLocator in two phases. Registrations accumulate in a lazily created
 * ContainerBuilder, and the first resolve builds the container; after that, any further
 * registration throws InvalidOperationException. A locator made by CreateNew instead resolves from
 * a child lifetime scope of its parent, with its own registrations added while that scope is
 * created. Builders created here, and the one CreateNew fills, also register the locator itself as
 * IServiceResolver and IServiceLocator. Factory registrations call back into the locator. After
 * Dispose, every register, resolve and CreateNew call throws ObjectDisposedException.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Features.AttributeFilters;
using Autofac.Features.Decorators;
using UiPath.Shared;
using UiPath.Studio.Contracts;
#pragma warning disable 1591

namespace UiPath.Studio.App.ServiceLocator
{
    /// <summary>
    /// Implements the IServiceLocator contract, using the Autofac library.
    /// Creates a child scope from the collection of all registrations.
    /// Registers self services to the child scope.
    /// </summary>
    public sealed class ServiceLocatorAutofac : IServiceLocator
    {
        private const string ResolutionExceptionTraceLabel = "ServiceLocatorAutofac Resolution Exception";
        private const int disposed = 1;

        /// <summary>
        /// Holds registrations until the first resolve; CreateNew supplies the scope's builder
        /// through the constructor, otherwise it is created on first registration.
        /// </summary>
        private ContainerBuilder _containerBuilder;
        /// <summary>
        /// Built on first resolve, or given by WithContainer(IContainer); once set, registration is
        /// refused. Stays null in scoped locators.
        /// </summary>
        private IContainer _container;
        /// <summary>
        /// Set only by CreateNew; when present, all resolution goes here instead of the container.
        /// </summary>
        private ILifetimeScope _scope;
        private volatile int _isDisposed;

        public ServiceLocatorAutofac() { }

        public ServiceLocatorAutofac(ContainerBuilder containerBuilder)
        {
            _containerBuilder = containerBuilder;
        }

        /// <summary>
        /// Creates a new servicelocator that creates a builder from the current instance, by using the given registry.
        /// </summary>
        /// <returns>Returns a new servicelocator if the registry function succeeds and null otherwise.</returns>
        public IServiceLocator CreateNew(Predicate<IServiceLocator> registry)
        {
            // Calling WithContainer here builds this locator's container if needed, which freezes
            // its own registrations. The callback wraps the scope's builder in a new locator, lets
            // registry add to it, and then registers the new locator as resolver and locator. That
            // explicit call is needed because WithBuilder adds the self services only to builders
            // it creates. Registration must happen inside registry, because Autofac builds the
            // scope from that builder when the callback returns.
            ServiceLocatorAutofac locator = null;
            var successful = false;
            var scope = (WithContainer() as ILifetimeScope).BeginLifetimeScope(b => {
                locator = new ServiceLocatorAutofac(b);
                successful = registry(locator);
                locator.RegisterSelfServices();
            });
            // Set after the scope exists so the new locator resolves from it; when registry
            // returned false, the scope is disposed and the caller gets null.
            locator._scope = scope;
            if (!successful)
            {
                scope.Dispose();
                return null;
            }
            return locator;
        }

        /// <summary>
        /// Wraps an existing container in a fresh locator unrelated to this one. That locator never
        /// builds a container or registers self services, and any registration on it throws because
        /// _container is already set.
        /// </summary>
        public ServiceLocatorAutofac WithContainer(IContainer container)
        {
            return new ServiceLocatorAutofac {
                _container = container
            };
        }

        /// <summary>
        /// Registers the instance as TService and as each extra type; a null or empty list adds
        /// nothing.
        /// </summary>
        public void RegisterInstance<TService>(TService instance, params Type[] serviceTypes)
            where TService : class
        {
            var builder = WithBuilder()
                .RegisterInstance(instance)
                .As(typeof(TService));
            if (serviceTypes?.Length > 0)
            {
                builder.As(serviceTypes);
            }
        }

        /// <summary>
        /// The type is always registered as itself, so with no extra service types it resolves only
        /// by its concrete type.
        /// </summary>
        public void RegisterType(Type type, RegistrationType registrationType = RegistrationType.Singleton, params Type[] serviceTypes)
        {
            var builder = WithBuilder()
                .RegisterType(type)
                .AsSelf()
                .With(registrationType);
            if (serviceTypes?.Length > 0)
            {
                builder.As(serviceTypes);
            }
        }

        public void RegisterType<TService, TServiceImplementation>()
            where TServiceImplementation : class, TService
        {
            RegisterType<TService, TServiceImplementation>(RegistrationType.Singleton);
        }

        public void RegisterType<TService, TServiceImplementation>(RegistrationType registrationType)
            where TServiceImplementation : class, TService
        {
            WithBuilder()
                .RegisterType<TServiceImplementation>()
                .AsSelf()
                .As<TService>()
                .With(registrationType);
        }

        public void RegisterTypeWithNamedParameter<TService, TServiceImplementation, TParam>(string paramName, TParam paramValue, RegistrationType registrationType)
            where TServiceImplementation : class, TService
        {
            WithBuilder()
                .RegisterType<TServiceImplementation>()
                .AsSelf()
                .As<TService>()
                .WithParameter(paramName, paramValue)
                .With(registrationType);
        }

        public void RegisterDecorator<TService, TServiceDecorator>()
            where TServiceDecorator : class, TService
        {
            WithBuilder().RegisterDecorator<TServiceDecorator, TService>();
        }

        public void RegisterType<TServiceImplementation>()
            where TServiceImplementation : class
        {
            RegisterType<TServiceImplementation>(RegistrationType.Singleton, null);
        }

        public void RegisterType<TServiceImplementation>(RegistrationType registrationType, params Type[] serviceTypes)
            where TServiceImplementation : class
        {
            RegisterType(typeof(TServiceImplementation), registrationType, serviceTypes);
        }

        /// <summary>
        /// The factory ignores Autofac's context and passes this locator, so whatever it resolves
        /// goes through this locator's scope or container; the service is exposed as TService only.
        /// </summary>
        public void RegisterType<TService>(Func<IServiceResolver, TService> func, RegistrationType registrationType = RegistrationType.Singleton)
        {
            WithBuilder()
                .Register(r => func(this))
                .With(registrationType);
        }

        public void RegisterGeneric(Type interfaceType, Type concreteType, RegistrationType registrationType = RegistrationType.Singleton)
        {
            WithBuilder()
                .RegisterGeneric(concreteType)
                .AsSelf()
                .As(interfaceType)
                .With(registrationType);
        }

        /// <summary>
        /// Named only, so a plain ResolveType&lt;TService&gt; does not find it; ResolveNamed with
        /// typeName or the concrete type does.
        /// </summary>
        public void RegisterNamedType<TService, TServiceImplementation>(string typeName, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class, TService
        {
            WithBuilder()
                .RegisterType<TServiceImplementation>()
                .AsSelf()
                .Named<TService>(typeName)
                .With(registrationType);
        }

        public void RegisterNamedType<TService>(Func<IServiceResolver, TService> func, string typeName, RegistrationType registrationType = RegistrationType.Singleton)
            where TService : class
        {
            WithBuilder()
                .Register(r => func(this))
                .Named<TService>(typeName)
                .With(registrationType);
        }

        /// <summary>
        /// Registered both unnamed and under typeName; the constructor parameter of type
        /// TServiceParameter is filled with the service registered under parameterName.
        /// </summary>
        public void RegisterNamedTypeWithParameters<TService, TServiceImplementation, TServiceParameter>(string typeName, string parameterName, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class, TService
        {
            WithBuilder()
                .RegisterType<TServiceImplementation>()
                .AsSelf()
                .As<TService>().Named<TService>(typeName)
                .WithParameter(ResolvedParameter.ForNamed<TServiceParameter>(parameterName))
                .With(registrationType);
        }

        public void RegisterNamedTypeWithParameters<TService, TServiceImplementation, TServiceParameter1, TServiceParameter2>(string typeName, string parameter1Name, string parameter2Name, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class, TService
        {
            WithBuilder()
                .RegisterType<TServiceImplementation>()
                .AsSelf()
                .As<TService>().Named<TService>(typeName)
                .WithParameter(ResolvedParameter.ForNamed<TServiceParameter1>(parameter1Name))
                .WithParameter(ResolvedParameter.ForNamed<TServiceParameter2>(parameter2Name))
                .With(registrationType);
        }

        /// <summary>
        /// Resolves a service instance using a service name
        /// </summary>
        /// <typeparam name="TService">Type of the input service</typeparam>
        /// <param name="serviceName">Name of the desired service</param>
        /// <returns>Resolved service instance</returns>
        public TService ResolveNamed<TService>(string serviceName)
        {
            // Each resolve method traces failures under one shared label and rethrows with throw;,
            // which keeps the original stack.
            try
            {
                return WithContainer().ResolveNamed<TService>(serviceName);
            }
            catch (Exception ex)
            {
                ex.Trace(ResolutionExceptionTraceLabel);
                throw;
            }
        }

        public TService ResolveType<TService>()
            where TService : class
        {
            try
            {
                return WithContainer().Resolve<TService>();
            }
            catch (Exception ex)
            {
                ex.Trace(ResolutionExceptionTraceLabel);
                throw;
            }
        }

        public object ResolveType(Type type)
        {
            try
            {
                return WithContainer().Resolve(type);
            }
            catch (Exception ex)
            {
                ex.Trace(ResolutionExceptionTraceLabel);
                throw;
            }
        }

        /// <summary>
        /// Each supplied object fills every constructor parameter whose type it is an instance of,
        /// so a null argument matches nothing and two parameters of the same type both receive the
        /// same object.
        /// </summary>
        public object ResolveType(Type type, params object[] ctorParameters)
        {
            try
            {
                return WithContainer().Resolve(type, ctorParameters.Select(CreateParameter).ToArray());
            }
            catch (Exception ex)
            {
                ex.Trace(ResolutionExceptionTraceLabel);
                throw;
            }
        }

        public T ResolveType<T>(params object[] ctorParameters)
            where T : class
            => (T)ResolveType(typeof(T), ctorParameters);

        /// <summary>
        /// Attempt to resolve a service given a type
        /// </summary>
        /// <typeparam name="TService">Service to resolve</typeparam>
        /// <returns>Requested service instance or null</returns>
        public TService TryResolveType<TService>()
            where TService : class
        {
            try
            {
                // TryResolve yields null when TService is not registered; exceptions while
                // creating a registered service are still traced and rethrown.
                _ = WithContainer().TryResolve(out TService service);
                return service;
            }
            catch (Exception ex)
            {
                ex.Trace(ResolutionExceptionTraceLabel);
                throw;
            }
        }

        /// <summary>
        /// A scoped locator resolves from its scope. Otherwise the first call builds the container,
        /// which holds only the self services if nothing else was registered.
        /// </summary>
        private IComponentContext WithContainer()
        {
            CheckIsDisposed();

            if (_scope != null)
            {
                return _scope;
            }
            if (_container == null)
            {
                _container = WithBuilder().Build();
            }

            return _container;
        }

        /// <summary>
        /// Creating the builder registers the self services at once; RegisterSelfServices re-enters
        /// this method, which works because the field is assigned first.
        /// </summary>
        private ContainerBuilder WithBuilder()
        {
            CheckIsDisposed();

            if (_container != null)
            {
                throw new InvalidOperationException("Registration should not occur after resolving any types");
            }

            if (_containerBuilder == null)
            {
                _containerBuilder = new ContainerBuilder();
                RegisterSelfServices();
            }
            return _containerBuilder;
        }

        private void CheckIsDisposed()
        {
            // Comparing and exchanging 1 with 1 never changes the field, so this is an atomic read
            // of the flag.
            if (Interlocked.CompareExchange(ref _isDisposed, disposed, disposed) == disposed)
            {
                throw new ObjectDisposedException("ServiceLocatorAutofac");
            }
        }

        private void RegisterSelfServices()
        {
            RegisterInstance<IServiceResolver>(this);
            RegisterInstance<IServiceLocator>(this);
        }

        private ResolvedParameter CreateParameter(object ctorParameter)
            => new ResolvedParameter((paramInfo, resolver) => paramInfo.ParameterType.IsInstanceOfType(ctorParameter), (paramInfo, resolver) => ctorParameter);

        public void Dispose()
        {
            // Exchange sets the flag before anything is disposed, so a second or re-entrant
            // Dispose sees 1 and does nothing. The scope is disposed before the container.
            if (Interlocked.Exchange(ref _isDisposed, disposed) != disposed)
            {
                _scope?.Dispose();
                _scope = null;

                _container?.Dispose();
                _container = null;
            }
        }
    }
}
