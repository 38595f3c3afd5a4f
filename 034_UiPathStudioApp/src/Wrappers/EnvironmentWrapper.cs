/*
 * Passes environment queries and changes straight to System.Environment through an interface.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Wrappers
{
    [ExcludeFromCodeCoverage]
    public sealed class EnvironmentWrapper : UiPath.Studio.Contracts.IEnvironment
    {
        /// <summary>
        /// Setting this property or ExitCode changes state for the whole process, not just for this
        /// object.
        /// </summary>
        public string CurrentDirectory
        {
            get => Environment.CurrentDirectory;
            set => Environment.CurrentDirectory = value;
        }

        public int ExitCode
        {
            get => Environment.ExitCode;
            set => Environment.ExitCode = value;
        }

        public bool Is64BitOperatingSystem => Environment.Is64BitOperatingSystem;

        public bool Is64BitProcess => Environment.Is64BitProcess;

        public string GetEnvironmentVariable(string variable, EnvironmentVariableTarget target)
        {
            return Environment.GetEnvironmentVariable(variable, target);
        }

        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        /// <summary>
        /// The target decides where the variable is stored; with Process, only this process and
        /// child processes it starts afterwards see the change.
        /// </summary>
        public void SetEnvironmentVariable(string variable, string value, EnvironmentVariableTarget target)
        {
            Environment.SetEnvironmentVariable(variable, value, target);
        }
    }
}
