/*
 * Forwards log entries to a native function named NativeTraceEx, exported by a library loaded from
 * a given path. Construction loads the library and binds the export to a delegate. Until that
 * succeeds the delegate does nothing, so a missing library or export silently discards entries.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;
    using System.Runtime.InteropServices;

    internal class WindowsDriverWriter : ILogWriter
    {
        /// <summary>
        /// Starts as an empty lambda so WriteLog is harmless when Init fails; Init replaces it on
        /// success.
        /// </summary>
        private NativeTraceExDelegate NativeTraceEx { get; set; } = (level, msg, fileName, lineNumber, functionName) => { };

        /// <summary>
        /// Cdecl with Unicode strings: the managed strings are marshalled as UTF-16 pointers for
        /// the native call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate void NativeTraceExDelegate(
           int level,
           string msg,
           string fileName,
           int lineNumber,
           string functionName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hReservedNull, LoadLibraryFlags dwFlags);


        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll")]
        public static extern Boolean FreeLibrary(IntPtr hModule);

        [Flags]
        public enum LoadLibraryFlags : uint
        {
            LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR = 0x100,
            LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x1000
        }

        /// <summary>
        /// Stays loaded after a successful Init; it is freed only when the export lookup fails.
        /// </summary>
        private IntPtr loggerDllHandle { get; set; } = IntPtr.Zero;

        public WindowsDriverWriter(string dllPath)
        {
            this.Init(dllPath);
        }

        public WindowsDriverWriter(Func<string> funcReturningDllPath)
        {
            string dllPath = "";
            try
            {
                // A throwing or null-returning provider leaves the path empty, and Init is then
                // called with that empty path.
                dllPath = funcReturningDllPath.Invoke() ?? "";
            }
            catch { }

            this.Init(dllPath);
        }

        public void WriteLog(LogEntry e)
        {
            // Example: Error maps to 2, Warning to 1, Info to 0, and Debug and Verbose both to -1;
            // Off yields null and nothing is sent.
            var driverLevel = (e.Level switch
            {
                LogLevel.Off => null as int?,
                LogLevel.Error => 2,
                LogLevel.Warning => 1,
                LogLevel.Info => 0,
                LogLevel.Debug => -1,
                LogLevel.Verbose => -1,
                _ => -1,
            });

            if (driverLevel != null)
            {
                // ".cs" is appended because LogEntry stores the file name without its extension.
                NativeTraceEx(driverLevel.Value, e.Message, e.FileName + ".cs", e.LineNumber, e.MemberName);
            }
        }


        public bool Init(string dllPath)
        {
            try
            {
                this.loggerDllHandle = LoadUiPathDynamicLibrary(dllPath);
                if (this.loggerDllHandle == IntPtr.Zero)
                {
                    return false;
                }

                var ptr = GetProcAddress(this.loggerDllHandle, "NativeTraceEx");
                if (ptr == IntPtr.Zero)
                {
                    // The library is released when the export is absent, so no handle is kept for
                    // a module that cannot be used.
                    WindowsDriverWriter.FreeLibrary(this.loggerDllHandle);
                    this.loggerDllHandle = IntPtr.Zero;
                    return false;
                }

                this.NativeTraceEx = (NativeTraceExDelegate)Marshal.GetDelegateForFunctionPointer(ptr, typeof(NativeTraceExDelegate));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static IntPtr LoadUiPathDynamicLibrary(string absolutePath)
        {
            // Besides the default directories, the load-dir flag makes Windows search the loaded
            // DLL's own folder for its dependencies.
            return WindowsDriverWriter.LoadLibraryEx(absolutePath, IntPtr.Zero, LoadLibraryFlags.LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR | LoadLibraryFlags.LOAD_LIBRARY_SEARCH_DEFAULT_DIRS);
        }
    }
}
