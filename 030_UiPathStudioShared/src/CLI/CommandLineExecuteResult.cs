/*
 * Command outcome that carries only an exit code and compares by that code. Each static property
 * builds a new instance, so results must be compared with == or Equals rather than by reference
 * identity.
 */
using System;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.CLI
{
    [Serializable]
    public class CommandLineExecuteResult : ICommandLineExecuteResult
    {
        public int ExitCode { get; set; }

        /// <summary>
        /// 127 marks an unknown command, 1 a generic error and 0 success.
        /// </summary>
        public static ICommandLineExecuteResult UnknownCommand => new CommandLineExecuteResult {ExitCode = 127};
        public static ICommandLineExecuteResult GenericError => new CommandLineExecuteResult { ExitCode = 1 };
        public static ICommandLineExecuteResult Success => new CommandLineExecuteResult { ExitCode = 0 };

        public override bool Equals(object obj)
        {
            if (!(obj is CommandLineExecuteResult res))
            {
                return false;
            }

            return res.ExitCode == ExitCode;
        }

        public override int GetHashCode()
        {
            return ExitCode.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal, and a null left side differs from any instance. A null right side
        /// fails the type test in Equals and gives false.
        /// </summary>
        public static bool operator ==(CommandLineExecuteResult first, CommandLineExecuteResult second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            if (ReferenceEquals(first, null))
            {
                return false;
            }

            return first.Equals(second);
        }

        public static bool operator !=(CommandLineExecuteResult first, CommandLineExecuteResult second)
        {
            return !(first == second);
        }
    }
}
