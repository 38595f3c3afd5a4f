using System;

namespace UiPath.Studio.Contracts
{
    public interface IServiceLocator : IServiceResolver, IDisposable
    {
        /// <summary>
        /// Registers an object instance and optionally also register the instance's implementation type.
        /// </summary>
        void RegisterInstance<TService>(TService instance, params Type[] serviceTypes) where TService : class;

        /// <summary>
        /// Registers the specified type by registering the same type as the asked service.
        /// </summary>
        /// <typeparam name="TServiceImplementation">The implementation type.</typeparam>
        void RegisterType<TServiceImplementation>() where TServiceImplementation : class;

        /// <summary>
        /// Registers the specified type by registering the same type as the asked service, 
        /// and also registers all the specified types.
        /// </summary>
        /// <typeparam name="TServiceImplementation">The implementation type.</typeparam>
        void RegisterType<TServiceImplementation>(RegistrationType registrationType, params Type[] serviceTypes) where TServiceImplementation : class;

        /// <summary>
        /// Registers the specified type by registering the same type as the asked service, 
        /// and also registers all the specified types.
        /// </summary>
        /// <param name="registrationType">The registration type.</param>
        /// <param name="type">The implementation type.</param>
        /// <param name="serviceTypes">Additional interfaces that the <paramref name="type"/> implements.</param>
        void RegisterType(Type type, RegistrationType registrationType = RegistrationType.Singleton, params Type[] serviceTypes);

        /// <summary>
        /// Registers the specified type.
        /// </summary>
        /// <typeparam name="TService">The interface type.</typeparam>
        /// <typeparam name="TServiceImplementation">The implementation type.</typeparam>
        void RegisterType<TService, TServiceImplementation>() where TServiceImplementation : class, TService;

        /// <summary>
        /// Registers the specified type.
        /// </summary>
        /// <typeparam name="TService">The interface type.</typeparam>
        /// <typeparam name="TServiceImplementation">The implementation type.</typeparam>
        void RegisterType<TService, TServiceImplementation>(RegistrationType registrationType) where TServiceImplementation : class, TService;

        /// <summary>
        /// Registers the specified type.
        /// </summary>
        /// <typeparam name="TService">The interface type.</typeparam>
        /// <typeparam name="TServiceImplementation">The implementation type.</typeparam>
        void RegisterTypeWithNamedParameter<TService, TServiceImplementation, TParam>(string paramName, TParam paramValue, RegistrationType registrationType = RegistrationType.Singleton) where TServiceImplementation : class, TService;

        /// <summary>
        /// Registers a method that resolves a type.
        /// </summary>
        void RegisterType<TService>(Func<IServiceResolver, TService> func, RegistrationType registrationType = RegistrationType.Singleton);

        /// <summary>
        /// Registers the specified type.
        /// </summary>
        /// <typeparam name="TService">The interface type.</typeparam>
        /// <typeparam name="TServiceImplementation">The implementation type.</typeparam>
        void RegisterNamedType<TService, TServiceImplementation>(string typeName, RegistrationType registrationType = RegistrationType.Singleton) where TServiceImplementation : class, TService;

        /// <summary>
        /// Registers a method that resolves a type.
        /// </summary>
        /// <typeparam name="TService">The interface type.</typeparam>
        void RegisterNamedType<TService>(Func<IServiceResolver, TService> func, string typeName, RegistrationType registrationType = RegistrationType.Singleton) where TService : class;

        /// <summary>
        /// Registers the specified type.
        /// </summary>
        /// <typeparam name="TService">The interface type.</typeparam>
        /// <typeparam name="TServiceImplementation">The implementation type.</typeparam>
        void RegisterNamedTypeWithParameters<TService, TServiceImplementation, TServiceParameter>(string typeName, string parameterName, RegistrationType registrationType = RegistrationType.Singleton) where TServiceImplementation : class, TService;

        /// <summary>
        /// Registers the specified type.
        /// </summary>
        /// <typeparam name="TService">The interface type.</typeparam>
        /// <typeparam name="TServiceImplementation">The implementation type.</typeparam>
        void RegisterNamedTypeWithParameters<TService, TServiceImplementation, TServiceParameter1, TServiceParameter2>(string typeName, string parameter1Name, string parameter2Name, RegistrationType registrationType = RegistrationType.Singleton) where TServiceImplementation : class, TService;

        /// <summary>
        /// Registers a generic type definition.
        /// </summary>
        void RegisterGeneric(Type interfaceType, Type concreteType, RegistrationType registrationType = RegistrationType.Singleton);

        /// <summary>
        /// Registers the type to act as a decorator of <typeparamref name="TService"/>
        /// </summary>
        /// <typeparam name="TService">The interface type.</typeparam>
        /// <typeparam name="TServiceDecorator">The decorator implementation.</typeparam>
        void RegisterDecorator<TService, TServiceDecorator>() where TServiceDecorator : class, TService;

        /// <summary>
        /// Creates a new child <see cref="IServiceLocator"/> using a conditional registry.
        /// </summary>
        IServiceLocator CreateNew(Predicate<IServiceLocator> registry);
    }
}
