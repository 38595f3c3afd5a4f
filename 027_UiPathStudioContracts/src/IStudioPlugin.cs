using System;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    ///     Interface for all plugins
    ///     All plugins must implement this interface
    /// </summary>
    public interface IStudioPlugin : IDisposable
    {
        /// <summary>
        ///     Unique identifier for the plugin
        /// </summary>
        string Key { get; }

        /// <summary>
        ///     User visible name of the plugin
        /// </summary>
        string Name { get; }

        /// <summary>
        ///     Version of the plugin
        /// </summary>
        Version Version { get; }

        /// <summary>
        ///     Actual activation method of the plugin.
        /// </summary>
        void Activate();
    }
}
