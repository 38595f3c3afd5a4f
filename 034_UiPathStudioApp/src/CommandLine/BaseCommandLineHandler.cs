/*
 * Runs one command-line verb for a derived handler: it recognizes the verb, parses the remaining
 * arguments into TCommandArgument with the CommandLineParser library, and calls the derived
 * Execute. TryExecute first narrows the arguments to a verb group when the verb differs from
 * Selector. If the first remaining argument is not this verb, it returns null so another handler
 * can try. On a parse failure the parser's help output goes into the context's "Help" value. On
 * success, UpdateArguments, ValidateArguments and Execute run in that order. GetGenericHelp and
 * GetCommandLineUsage build help and example text from the same VerbAttribute and Selector.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommandLine;
using UiPath.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.CommandLine;

public abstract class BaseCommandLineHandler<TCommandArgument> : ICommandLineHandler, ICommandLineUsage
{
    /// <summary>
    /// Holds the VerbAttribute name of TCommandArgument, or an empty string when the type carries
    /// no such attribute.
    /// </summary>
    protected readonly string _verb;

    protected BaseCommandLineHandler()
    {
        _verb = TryGetVerbName();
    }

    public abstract string Selector { get; }

    /// <inheritdoc/>
    public async Task<ICommandLineExecuteResult> TryExecute(string[] args, ICommandLineExecutionContext executionContext)
    {
        if (executionContext == null)
        {
            throw new ArgumentNullException(nameof(executionContext));
        }

        // take environment arguments in case verbs are bundled
        var environmentArgs = args;

        // A verb that differs from Selector sits inside a verb group, so only the arguments after
        // the group name are kept: with Selector "grp", {"grp","run","-x"} becomes {"run","-x"}.
        if (_verb != Selector)
        {
            environmentArgs = CommandLineHelper.FilterVerbGroup(Selector, args);
        }

        // Only the argument is lowercased before the comparison. A null return means this handler
        // does not claim the command; it is not an error result.
        if (environmentArgs.FirstOrDefault()?.ToLowerInvariant() != _verb)
        {
            return default;
        }

        TCommandArgument parsedArgs = default;
        var helpOrVersion = false;

        using (var writer = new StringWriter())
        {
            // Skip(1) drops the verb itself, so the parser sees only options and values.
            CreateParser(writer).ParseArguments<TCommandArgument>(environmentArgs.Skip(1))
                .WithParsed(p => parsedArgs = p)
                .WithNotParsed(errors => helpOrVersion = errors.IsHelp() || errors.IsVersion());

            // parsedArgs stays null whenever parsing failed, including for help or version
            // requests.
            if (parsedArgs == null)
            {
                executionContext.SetValue("Help", writer.ToString());
            }
        }

        
        if (parsedArgs != null)
        {
            // UpdateArguments runs before validation so that values taken from the context can be
            // checked. ValidateArguments is outside the try, so anything it throws leaves
            // TryExecute instead of becoming an error result.
            UpdateArguments(parsedArgs, executionContext);
            ValidateArguments(parsedArgs);

            try
            {
                return await Execute(parsedArgs, executionContext);
            }
            catch (Exception ex)
            {
                ex.Trace(null);
                // The "Error" key is set with an empty value, and the exception message travels in
                // the result instead.
                executionContext.SetValue("Error", string.Empty);
                return CommandLineExecuteResult.GenericError(ex.Message);
            }
        }

        // A help or version request ends with exit code 0. Any other parse error ends with exit
        // code 1 and no message, because the parser text is already stored under "Help".
        return helpOrVersion ? CommandLineExecuteResult.Success : CommandLineExecuteResult.GenericError(null);
    }

    protected abstract Task<ICommandLineExecuteResult> Execute(TCommandArgument args, ICommandLineExecutionContext executionContext);

    /// <inheritdoc/>
    public string GetCommandLineUsage()
    {
        // The parser's command line starts with the verb; a verb group's selector comes before it (see TryExecute).
        return _verb == Selector
            ? CommandLineHelper.FormatCommandLine(GetExampleArguments())
            : CommandLineHelper.FormatCommandLine(Selector, GetExampleArguments());
    }

    /// <inheritdoc/>
    public string GetGenericHelp()
    {
        var helpText = GetVerbHelpText();
        if (string.IsNullOrEmpty(helpText))
        {
            // helpText is null or empty on this path, so GetHelpCommandHelpText only produces the
            // parser's full option help.
            helpText = GetHelpCommandHelpText(helpText);
        }

        return helpText;
    }

    protected abstract TCommandArgument GetExampleArguments();

    protected virtual void UpdateArguments(TCommandArgument args, ICommandLineExecutionContext executionContext)
    {
    }

    protected virtual void ValidateArguments(TCommandArgument args)
    {
    }

    /// <summary>
    /// Options and enum values are matched case-insensitively, and help is written to the given
    /// writer instead of the console.
    /// </summary>
    private static Parser CreateParser(StringWriter writter)
    {
        return new Parser(config =>
        {
            config.HelpWriter = writter;
            config.CaseInsensitiveEnumValues = true;
            config.CaseSensitive = false;
        });
    }

    protected string GetHelpCommandHelpText(string helpText)
    {
        using var writer = new StringWriter();
        // Parsing "--help" makes the parser write the option help for TCommandArgument into
        // writer.
        CreateParser(writer).ParseArguments<TCommandArgument>(new[] { "--help" });
        if (!string.IsNullOrEmpty(helpText))
        {
            writer.WriteLine(Environment.NewLine + helpText);
        }

        var helpMessage = $"\t{Selector}\t\n{writer}";
        return helpMessage;
    }

    private string GetVerbHelpText()
    {
        var attributes = typeof(TCommandArgument).GetCustomAttributes(typeof(VerbAttribute), true);
        if (attributes.Length > 0)
        {
            var verb = attributes[0] as VerbAttribute;
            if (verb != null && !string.IsNullOrEmpty(verb.HelpText))
            {
                // A verb inside a group is listed as "group verb" followed by the help text.
                if (verb.Name != Selector)
                {
                    return $"\t{Selector} {verb.Name}\t{verb.HelpText}";
                }
                else
                {
                    return "\t" + verb.Name + "\t" + verb.HelpText;
                }
            }
        }
        return null;
    }

    private static string TryGetVerbName()
    {
        try
        {
            // When no VerbAttribute exists, FirstOrDefault yields null and .Name throws; the catch
            // turns that into an empty verb name.
            return typeof(TCommandArgument).GetCustomAttributes(false)?.OfType<VerbAttribute>()?.FirstOrDefault().Name;
        }
        catch
        {
            // no verb name for this command so: /command <params>
            return string.Empty;
        }
    }
}
