using UiPath.Studio.Plugin.Workflow.Services.Interfaces;

namespace UiPath.Studio.Plugin.Workflow.Utilities
{
    /// <summary>
    /// Wrapper for the Activator class.
    /// </summary>
    internal sealed class ActivatorWrapper : IInstanceCreator
    {
        /// <inheritdoc />
        public object CreateInstance(System.Type t) => System.Activator.CreateInstance(t);

        /// <inheritdoc />
        public T CreateInstance<T>() => System.Activator.CreateInstance<T>();
    }
}
