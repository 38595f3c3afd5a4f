/*
 * Lets a command-line handler recognise its verb, parse the remaining arguments into
 * TCommandArgument and run them, and builds its help and usage text. TryExecute returns null when
 * the arguments belong to another handler, and otherwise parses them with a parser whose help
 * output goes to a StringWriter. A parsed result passes through UpdateArguments, ValidateArguments
 * and Execute in that order. A failed parse stores the captured help under "Help" in the context.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Contracts;
using CommandLine;

namespace UiPath.Studio.Shared.CLI
{
    /// <summary>
    /// Generic implementation of ICommandLineHandler
    /// </summary>
    /// <typeparam name="TCommandArgument">The type declaring the command arguments.</typeparam>
    public abstract class BaseCommandLineHandler<TCommandArgument> : ICommandLineHandler, ICommandLineUsage
    {
        /// <summary>
        /// Empty when TCommandArgument's VerbAttribute cannot be read, and fixed for the handler's
        /// lifetime.
        /// </summary>
        protected readonly string _verb;

        public BaseCommandLineHandler()
        {
            _verb = TryGetVerbName();
        }

        /// <summary>
        /// Gets the command line usage for the current handler
        /// </summary>
        public string GetCommandLineUsage() => CommandLineHelper.FormatCommandLine<TCommandArgument>(Selector, GetExampleArguments());

        /// <summary>
        /// Prefers the one-line verb description. When the argument type has no VerbAttribute help
        /// text, it falls back to parser-generated help headed by the selector, with nothing
        /// appended because the text is empty.
        /// </summary>
        public string GetGenericHelp()
        {
            var helpText = GetVerbHelpText();
            if (string.IsNullOrEmpty(helpText))
            {
                helpText = GetHelpCommandHelpText(helpText);
            }
            return helpText;
        }

        /// <summary>
        /// Gets a value that discribes the operation(s) for the current <see cref="BaseCommandLineHandler{T}"/>
        /// </summary>
        public abstract string Selector { get; }

        public async Task<ICommandLineExecuteResult> TryExecute(string[] args, ICommandLineExecutionContext executionContext)
        {
            if (executionContext == null)
                throw new ArgumentNullException(nameof(executionContext));

            var actualArgs = args;
            // When the verb differs from the selector, the arguments are first passed through
            // CommandLineHelper.FilterVerbGroup with the selector, and only then is the verb
            // checked.
            if (_verb != Selector)
            {
                actualArgs = CommandLineHelper.FilterVerbGroup(Selector, args);
            }
            // The first argument is lowercased before the comparison, so only a lowercase verb
            // name can match. A null result tells the caller that this handler does not own the
            // command, unlike the error result below.
            if (actualArgs.FirstOrDefault()?.ToLowerInvariant() != _verb)
            {
                return null;
            }
            
            var parsed = default(TCommandArgument);
            var helpOrVersion = false;
            using (System.IO.StringWriter writer = new System.IO.StringWriter())
            {
                var parser = CreateParser(writer);
                parser.ParseArguments<TCommandArgument>(actualArgs.Skip(1))
                    .WithParsed(p => { parsed = p; })
                    .WithNotParsed(errors => { helpOrVersion = errors.IsHelp() || errors.IsVersion(); });
                // The writer holds the parser's help or error text only after a failed parse, so
                // it is stored only then.
                if (parsed == null)
                {
                    executionContext.SetValue("Help", writer.ToString());
                }
            }

            if (parsed != null)
            {
                UpdateArguments(parsed, executionContext);
                ValidateArguments(parsed);
                await Execute(parsed, executionContext);
            }
            else if (!helpOrVersion)
            {
                // A parse failure that is not a help or version request is a generic error. Help
                // and version requests fall through to Success with the help text already in the
                // context.
                return CommandLineExecuteResult.GenericError;
            }
            return CommandLineExecuteResult.Success;
        }

        /// <summary>
        /// Option names and enum values are matched case-insensitively, and help output is captured
        /// in the given writer instead of the console.
        /// </summary>
        private static Parser CreateParser(System.IO.StringWriter writter)
        {
            return new Parser(config =>
            {
                config.HelpWriter = writter;
                config.CaseInsensitiveEnumValues = true;
                config.CaseSensitive = false;

            });
            
        }
        /// <summary>
        /// Parsing a lone "--help" makes the parser emit its full help. Non-empty helpText is
        /// appended after a blank line, and a tab, the selector and a newline are put in front.
        /// </summary>
        protected string GetHelpCommandHelpText(string helpText)
        {
            using (System.IO.StringWriter helpWriter = new System.IO.StringWriter())
            {
                var parser = CreateParser(helpWriter);
                parser.ParseArguments<TCommandArgument>(new[] { "--help" });
                if (!string.IsNullOrEmpty(helpText))
                {
                    helpWriter.WriteLine(Environment.NewLine + helpText);
                }
                return $"\t{Selector}\t\n{helpWriter}";
            }
        }

        private string GetVerbHelpText()
        {
            var attributes = typeof(TCommandArgument).GetCustomAttributes(typeof(VerbAttribute), true);
            if (attributes.Length > 0)
            {
                if (attributes[0] is VerbAttribute attribute && !string.IsNullOrEmpty(attribute.HelpText))
                {
                    // Example: Selector "package" with verb "pack" gives a tab, "package pack", a
                    // tab and the help text. Matching names show the verb only once.
                    if (attribute.Name != Selector)
                    {
                        return "\t" + Selector + " " + attribute.Name + "\t" + attribute.HelpText;
                    }

                    return "\t" + attribute.Name + "\t" + attribute.HelpText;
                }
            }

            return null;
        }

        protected abstract Task Execute(TCommandArgument args, ICommandLineExecutionContext executionContext);

        protected virtual void UpdateArguments(TCommandArgument args, ICommandLineExecutionContext executionContext)
        {
        }

        protected abstract TCommandArgument GetExampleArguments();

        protected virtual void ValidateArguments(TCommandArgument args)
        {
        }

        private static string TryGetVerbName()
        {
            try
            {
                // A type without VerbAttribute makes FirstOrDefault return null, so reading Name
                // throws and the catch yields an empty string.
                return typeof(TCommandArgument).GetCustomAttributes(false)?.OfType<VerbAttribute>()?.FirstOrDefault().Name;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
