/*
 * Helpers for starting child processes. AddTraceContext copies the current W3C trace and span ids
 * into the child's environment variables and logs which command receives them. ExtractCommandName
 * gives a short label for that log line: for a dotnet launch it takes the file name of the first
 * argument, otherwise the executable name.
 */
using System.Diagnostics;

namespace UiPath.Packaging.E2ETracing;

public static class ProcessStartInfoExtensions
{
    public static ProcessStartInfo AddTraceContext(this ProcessStartInfo startInfo)
    {
        // Without a current activity, or with a non-W3C id format, the start info is returned
        // unchanged.
        if (Activity.Current != null && Activity.Current.IdFormat == ActivityIdFormat.W3C)
        {
            var context = Activity.Current.Context;
            Trace.TraceInformation($"E2E:Child process: {startInfo.ExtractCommandName()} env:{E2EConsts.EnvironmentTraceId}={context.TraceId} env:{E2EConsts.EnvironmentSpanId}={context.SpanId} UseShellExecute:{startInfo.UseShellExecute}");
            // Written as lowercase hex: 32 characters for the trace id and 16 for the span id.
            startInfo.EnvironmentVariables[E2EConsts.EnvironmentTraceId] = context.TraceId.ToString();
            startInfo.EnvironmentVariables[E2EConsts.EnvironmentSpanId] = context.SpanId.ToString();
        }
        return startInfo;
    }

    public static string ExtractCommandName(this ProcessStartInfo startInfo)
    {
        try
        {
            // Only for dotnet launches, where the executable name alone would say nothing about
            // what is running.
            if (startInfo.FileName.Equals("dotnet", StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrWhiteSpace(startInfo.Arguments))
            {
                string? candidatePath = null;

                // Example: the arguments "C:\a b\Tool.dll" --x split on quotes into an empty
                // string, C:\a b\Tool.dll and --x, so index 1 is the quoted path, spaces included.
                if (startInfo.Arguments.StartsWith("\""))
                {
                    // we keep quotes as path separators
                    var splitByQuotes = startInfo.Arguments.Split('"');
                    if (splitByQuotes.Length > 1)
                    {
                        candidatePath = splitByQuotes[1];
                    }
                }
                else
                {
                    // Example: Tool.dll --x becomes Tool.dll.
                    candidatePath = startInfo.Arguments.Split(' ')[0];
                }

                // Rejecting invalid path characters here keeps Path.GetFileNameWithoutExtension
                // from receiving them. With Tool.dll as input, it returns Tool.
                if (!string.IsNullOrWhiteSpace(candidatePath) &&
                    candidatePath.IndexOfAny(Path.GetInvalidPathChars()) == -1)
                {
                    return Path.GetFileNameWithoutExtension(candidatePath);
                }
            }
        }
        catch (Exception)
        {
            // this is fine.
        }
        // Fallback for non-dotnet commands, empty arguments, unusable candidate paths or any
        // exception.
        return startInfo.FileName;
    }
}
