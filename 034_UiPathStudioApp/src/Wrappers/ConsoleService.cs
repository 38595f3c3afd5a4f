/*
 * Provides console access through an interface and passes most calls to an inner console wrapper.
 * It adds two things: reading a line into a SecureString without building a string, and letting
 * subscribers inspect or cancel error output before it is written.
 */
using System;
using System.Security;
using System.Text;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Wrappers
{
    public sealed class ConsoleService : IConsole, IConsoleWrapper
    {
        private readonly IConsoleWrapper _console;

        public event EventHandler<BeforeConsoleOutputArgs> BeforeWriteError;

        public ConsoleService(IConsoleWrapper console)
        {
            _console = console;
        }

        public bool IsInputRedirected => _console.IsInputRedirected;

        public Encoding OutputEncoding
        {
            get => _console.OutputEncoding;
            set => _console.OutputEncoding = value;
        }

        public int PeekIn()
        {
            return _console.PeekIn();
        }

        public int Read()
        {
            return _console.Read();
        }

        public string ReadLine()
        {
            return _console.ReadLine();
        }

        public SecureString ReadSecureLine()
        {
            var inputString = new SecureString();
            // Reads one character at a time until end of input (-1) or a line break. For input a,
            // b, CR, LF, c it returns "ab" and leaves "c" unread, since a CR followed by LF is
            // consumed as one break.
            while (true)
            {
                int val = _console.Read();
                if (val == -1) break;

                if (val == '\r' || val == '\n')
                {
                    if (val == '\r' && _console.PeekIn() == '\n')
                    {
                        _console.Read();
                    }
                    break;
                }

                inputString.AppendChar((char)val);
            }
            return inputString;
        }

        public string ReadToEnd()
        {
            return _console.ReadToEnd();
        }

        public void WriteError(string error)
        {
            // The args object is built only when a handler is subscribed; a handler that sets
            // Cancel stops the error from being written.
            if (BeforeWriteError != null)
            {
                var args = new BeforeConsoleOutputArgs { Output = error };
                BeforeWriteError?.Invoke(this, args);
                if (args.Cancel)
                {
                    return;
                }
            }

            _console.WriteError(error);
        }

        public void WriteLine(string line)
        {
            _console.WriteLine(line);
        }
    }
}
