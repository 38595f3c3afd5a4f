/*
 * Wraps an Autofac container behind IServiceLocator, with a two-phase life. Registrations
 * accumulate in a lazily created ContainerBuilder. The first resolve builds the container, and
 * after that any further registration throws. Every builder also registers this locator as
 * IServiceResolver and IServiceLocator. CreateNew opens a child lifetime scope whose registrations
 * go into a new locator instance, and that child resolves from its scope instead of a container.
 */
using System;
using System.Linq;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using System.Reflection;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Services
{
    public class ServiceLocatorAutofac : IServiceLocator
    {
        private bool _isDisposed;
        /// <summary>
        /// Created on first registration; for a child locator it is the scope builder supplied by
        /// CreateNew.
        /// </summary>
        private ContainerBuilder _containerBuilder;
        private IContainer _container;
        /// <summary>
        /// Set only on locators returned by CreateNew. When present, resolves go to it and no
        /// container is ever built.
        /// </summary>
        private ILifetimeScope _scope;

        public ServiceLocatorAutofac()
        {
        }

        private ServiceLocatorAutofac(ContainerBuilder containerBuilder)
        {
            _containerBuilder = containerBuilder;
        }

        public void RegisterInstance<TService>(TService instance, params Type[] serviceTypes)
            where TService : class
        {
            var serviceRegistration = WithBuilder().RegisterInstance(instance)
                .As(typeof(TService));
            
            // Extra service types are added to the same registration, so one instance answers for
            // TService and for each listed type.
            if (serviceTypes?.Length > 0)
            {
                serviceRegistration.As(serviceTypes);
            }
        }

        public void RegisterType<TServiceImplementation>(RegistrationType registrationType = RegistrationType.SingleInstance, params Type[] serviceTypes)
        {
            RegisterType(typeof(TServiceImplementation), registrationType, serviceTypes);
        }

        public void RegisterType(Type type, RegistrationType registrationType = RegistrationType.SingleInstance, params Type[] serviceTypes)
        {
            // The type is always registered as its concrete type, plus any listed service types.
            var serviceRegistration = WithBuilder().RegisterType(type).AsSelf().With(registrationType);

            if (serviceTypes?.Length > 0)
            {
                serviceRegistration.As(serviceTypes);
            }
        }

        public void RegisterType<TService, TServiceImplementation>(RegistrationType registrationType = RegistrationType.SingleInstance) where TServiceImplementation : TService
        {
            WithBuilder().RegisterType<TServiceImplementation>().AsSelf()
                .As(typeof(TService)).With(registrationType);
        }

        public void RegisterType<TService>(Func<IServiceResolver, TService> func, RegistrationType registrationType = RegistrationType.SingleInstance)
        {
             // The factory receives this locator rather than Autofac's component context, so
             // resolves inside it go through WithContainer.
             WithBuilder().Register(r => func(this)).With(registrationType);
        }

        public IServiceLocator CreateNew(Predicate<IServiceLocator> registry)
        {
            ServiceLocatorAutofac locator = null;
            bool successful = false;
            // The callback runs while the scope is being built, so locator and successful are
            // assigned before BeginLifetimeScope returns. Calling WithContainer on the parent
            // builds its container if needed, which closes the parent to further registrations.
            ILifetimeScope lifetimeScope = (WithContainer() as ILifetimeScope).BeginLifetimeScope(b =>
            {
                locator = new ServiceLocatorAutofac(b);
                successful = registry(locator);
                // The private constructor already sets the builder, so WithBuilder skips the self
                // registrations; they are added here explicitly, after the registry callback.
                locator.RegisterSelfServices();
            });
            
            locator._scope = lifetimeScope;
            // When the registry callback returns false, the new scope is disposed and null is
            // returned.
            if (!successful)
            {
                lifetimeScope.Dispose();
                return null;
            }
            return locator;
        }

        public TService ResolveType<TService>()
        {
            return WithContainer().Resolve<TService>();
        }
        
        public object ResolveType(Type type)
        {
            return WithContainer().Resolve(type);
        }

        public object ResolveType(Type type, params object[] ctorParameters)
        {
            // Each argument becomes a parameter that matches any constructor parameter its runtime
            // type is assignable to. For example, a string argument fills a string or object
            // parameter.
            return WithContainer().Resolve(type, ctorParameters.Select(CreateParameter).ToArray());
        }

        public T ResolveType<T>(params object[] ctorParameters)
        {
            return (T)ResolveType(typeof(T), ctorParameters);
        }

        public TService TryResolveType<TService>()
        {
            WithContainer().TryResolve(out TService result);
            return result;
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;

            // A root locator owns only a container and a child owns only a scope, so at most one
            // of these calls does anything.
            _container?.Dispose();
            _scope?.Dispose();
        }

        private IComponentContext WithContainer()
        {
            CheckIsDisposed();
            if (_scope != null)
            {
                return _scope;
            }
            if (_container == null)
            {
                // The first resolve builds the container, and from then on WithBuilder throws.
                _container = WithBuilder().Build();
            }
            return _container;
        }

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
                // The self registrations are added once, when the builder is first created.
                RegisterSelfServices();
            }
            return _containerBuilder;
        }

        private void CheckIsDisposed()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }

        private void RegisterSelfServices()
        {
            RegisterInstance<IServiceResolver>(this);
            RegisterInstance<IServiceLocator>(this);
        }

        private ResolvedParameter CreateParameter(object ctorParameter)
        {
            return new ResolvedParameter((paramInfo, _) => paramInfo.ParameterType.IsAssignableFrom(ctorParameter.GetType()),
                                         (_, __) => ctorParameter);
        }
    }

    static class RegistrationBuilderExtensions
    {
        /// <summary>
        /// SingleInstance shares one instance per container or scope. Any other value keeps
        /// Autofac's default per-dependency lifetime and marks instances externally owned, so
        /// Autofac does not dispose them.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> With<TLimit, TActivatorData, TRegistrationStyle>(this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> builder, RegistrationType type)
        {
            if (type == RegistrationType.SingleInstance)
            {
                builder.SingleInstance();
            }
            else
            {
                builder.ExternallyOwned();
            }
            return builder;
        }
    }
}
