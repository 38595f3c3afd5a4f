/*
 * Forwards every IConsole call to System.Console so that callers can substitute another console.
 * Only ReadSecureLine adds logic: it reads one line character by character into a SecureString.
 */
using System;
using System.Security;
using System.Text;

using UiPath.Studio.Contracts;

using Console = System.Console;

namespace UiPath.Studio.Shared.Services
{
    public class ConsoleWrapper : IConsole
    {
        public bool IsInputRedirected => Console.IsInputRedirected;
        public Encoding OutputEncoding { get => Console.OutputEncoding; set => Console.OutputEncoding = value; }

        public string ReadLine() => Console.ReadLine();

        public SecureString ReadSecureLine()
        {
            var result = new SecureString();
            while (true)
            {
                var key = Console.Read();
                // Read returns -1 at end of input, which ends the line with whatever characters
                // were collected so far.
                if (key == -1)
                {
                    break;
                }
                if (key == '\r' || key == '\n')
                {
                    // A CR followed by LF is consumed as one terminator, so the LF doesn't come
                    // back as an empty next line. A lone CR or a lone LF also ends the line.
                    if (key == '\r' && Console.In.Peek() == '\n')
                    {
                        Console.Read();
                    }

                    break;
                }
                result.AppendChar((char)key);
            }
            return result;
        }

        public string ReadToEnd() => Console.In.ReadToEnd();

        public void WriteError(string error) => Console.Error.WriteLine(error);

        public void WriteLine(string line) => Console.WriteLine(line);
    }
}
