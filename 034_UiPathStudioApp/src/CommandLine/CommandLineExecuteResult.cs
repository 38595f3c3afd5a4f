/*
 * Holds the outcome of a command as an exit code plus an optional message. Each factory member
 * returns a new instance. Equality and hashing look only at ExitCode, so Success and
 * SuccessWithMessage("done") compare equal.
 */
using System;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.CommandLine;

[Serializable]
public sealed class CommandLineExecuteResult : ICommandLineExecuteResult
{
    public int ExitCode { get; set; }

    public string Message { get; set; }

    public static ICommandLineExecuteResult UnknownCommand
    {
        get
        {
            // 127 is the exit code for an unrecognized command, separate from the generic failure
            // code 1.
            return new CommandLineExecuteResult
            {
                ExitCode = 127
            };//follow linux error codes return
        }
    }

    public static ICommandLineExecuteResult GenericError(string message)
    {
        return new CommandLineExecuteResult
        {
            ExitCode = 1,
            Message = message,
        };
    }

    public static ICommandLineExecuteResult Success
    {
        get
        {
            return new CommandLineExecuteResult
            {
                ExitCode = 0
            };
        }
    }

    public static ICommandLineExecuteResult SuccessWithMessage(string message)
    {
        return new CommandLineExecuteResult
        {
            ExitCode = 0,
            Message = message
        };
    }

    public override bool Equals(object obj)
    {
        if (obj is CommandLineExecuteResult result)
        {
            return result.ExitCode == ExitCode;
        }

        return false;
    }

    public override int GetHashCode()
    {
        return ExitCode.GetHashCode();
    }

    public static bool operator ==(CommandLineExecuteResult first, CommandLineExecuteResult second)
    {
        if (ReferenceEquals(first, second))
        {
            return true;
        }

        // A null first operand equals only a null second operand, and that case was already
        // handled by ReferenceEquals above.
        if ((object)first is null)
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
