namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Abstraction over the current environment.
    /// </summary>
    public interface IEnvironment
    {
        /// <summary>
        /// Gets or sets the fully qualified path of the current directory.
        /// </summary>
        /// <exception cref="System.ArgumentException"><c>value</c> is an empty string("").</exception>
        /// <exception cref="System.ArgumentNullException"><c>value</c> is null.</exception>
        /// <returns>
        /// A string containing the path.
        /// </returns>
        string CurrentDirectory
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the exit code of the process.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer containing the exit code. The default value is 0.
        /// </returns>
        int ExitCode
        {
            get;
            set;
        }

        /// <summary>
        /// Whether the operating system is 64-bits.
        /// </summary>
        /// <returns>
        /// True if the operating system is 64-bit; otherwise, false.
        /// </returns>
        bool Is64BitOperatingSystem
        {
            get;
        }

        /// <summary>
        /// Whether the process is 64-bits.
        /// </summary>
        /// <returns>
        /// True if the process is 64-bit; otherwise, false.
        /// </returns>
        bool Is64BitProcess
        {
            get;
        }

        /// <summary>
        /// Retrieves the value of an environment variable from the current process.
        /// </summary>
        /// <param name="variable">The name of the environment variable.</param>
        /// <param name="target">One of the EnvironmentVariableTarget values.</param>
        /// <exception cref="System.ArgumentException"><c>variable</c> contains a zero-length string, an initial hexadecimal zero character (0x00), or an equal sign ("=").</exception>
        /// <exception cref="System.ArgumentNullException"><c>variable</c> is null.</exception>
        /// <exception cref="System.Security.SecurityException">.NET Framework only: The caller does not have the required permission to perform this operation.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>target</c> is not a valid EnvironmentVariableTarget value.</exception>
        /// <returns>
        /// A string containing the value of the environment variable if the environment variable is found; otherwise, null.
        /// </returns>
        string GetEnvironmentVariable(string variable, System.EnvironmentVariableTarget target);

        /// <summary>
        /// Gets the path to the special folder identified by the specified enumeration.
        /// </summary>
        /// <param name="folder">An enumerated constant that identifies a system special folder.</param>
        /// <returns>
        /// An empty string(""), which indicates that the folder type that is represented by the folder parameter is not available or does not exist.
        /// Or The fully qualified path to the folder that is represented by the folder parameter.
        /// </returns>
        string GetFolderPath(System.Environment.SpecialFolder folder);

        /// <summary>
        /// Creates, modifies, or deletes an environment variable stored in the current process.
        /// </summary>
        /// <param name="variable">The name of an environment variable.</param>
        /// <param name="value">A value to assign to <c>variable</c>.</param>
        /// <param name="target">One of the EnvironmentVariableTarget values.</param>
        /// <exception cref="System.ArgumentException"><c>variable</c> is an empty string(""), contains an initial hexadecimal zero character (0x00), contains "=", or its length is greater than or equal to 32,767 characters.</exception>
        /// <exception cref="System.ArgumentNullException"><c>variable</c> is null.</exception>
        /// <exception cref="System.Security.SecurityException">.NET Framework or .NET Core 3.0 and later: The caller does not have the required permission to perform this operation.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>target</c> is not a valid EnvironmentVariableTarget value.</exception>
        /// <exception cref="System.PlatformNotSupportedException">.NET Core 2.2 and earlier versions, or .NET Core 3.0 and later: The operating system does not support environment variables that are specific to a process.</exception>
        void SetEnvironmentVariable(string variable, string value, System.EnvironmentVariableTarget target);
    }
}
