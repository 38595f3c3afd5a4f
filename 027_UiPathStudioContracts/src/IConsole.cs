/*
 * Console abstraction. IConsoleWrapper covers redirected input, output encoding, reading, peeking
 * and writing lines or errors; IConsole adds reading a line as a SecureString and an event raised
 * before error output.
 */
using System;
using System.Security;
using System.Text;

namespace UiPath.Studio.Contracts
{
    public interface IConsole : IConsoleWrapper
    {
        event EventHandler<BeforeConsoleOutputArgs> BeforeWriteError;

        SecureString ReadSecureLine();
    }

    public interface IConsoleWrapper
    {
        bool IsInputRedirected { get; }

        Encoding OutputEncoding { get; set; }

        int Read();

        int PeekIn();

        string ReadLine();

        string ReadToEnd();

        void WriteLine(string line);
        void WriteError(string error);
    }
}
