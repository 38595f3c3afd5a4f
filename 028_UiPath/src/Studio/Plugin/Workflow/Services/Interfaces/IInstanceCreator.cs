using System;

namespace UiPath.Studio.Plugin.Workflow.Services.Interfaces
{
    /// <summary>
    /// Factory for managing instance creation. Aims to better support testing as it allows mocking the Activator class.
    /// </summary>
    public interface IInstanceCreator
    {
        /// <summary>
        /// Creates an instance of the given type.
        /// </summary>
        object CreateInstance(Type t);

        /// <summary>
        /// Creates an instance of the given generic type.
        /// </summary>
        T CreateInstance<T>();
    }
}
