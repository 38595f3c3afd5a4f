/*
 * Thin layer over System.Console: reads and peeks come from standard input, WriteLine goes to
 * standard output, and WriteError goes to standard error.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Wrappers
{
    [ExcludeFromCodeCoverage]
    public sealed class ConsoleWrapper : IConsoleWrapper
    {
        public bool IsInputRedirected => System.Console.IsInputRedirected;

        public System.Text.Encoding OutputEncoding
        {
            get => System.Console.OutputEncoding;
            set => System.Console.OutputEncoding = value;
        }

        public int PeekIn()
        {
            // Returns the next input character without consuming it, or -1 when none is available.
            return System.Console.In.Peek();
        }
        public int Read()
        {
            return System.Console.Read();
        }

        public string ReadLine()
        {
            return System.Console.ReadLine();
        }

        public string ReadToEnd()
        {
            return System.Console.In.ReadToEnd();
        }

        public void WriteError(string error)
        {
            System.Console.Error.WriteLine(error);
        }

        public void WriteLine(string line)
        {
            System.Console.WriteLine(line);
        }

        /// <summary>
        /// Registers the real console wrapper and the service built on it; ConsoleService takes an
        /// IConsoleWrapper in its constructor, which the first registration supplies.
        /// </summary>
        public static void Register(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IConsoleWrapper, ConsoleWrapper>();
            serviceLocator.RegisterType<IConsole, ConsoleService>();
        }
    }
}
