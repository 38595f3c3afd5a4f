/*
 * Drives the command-line service through a test-only echo verb registered on a service resolved
 * from the program's own locator. It checks exit codes, result messages and what the handler and
 * the parser leave in the execution context. The static constructor runs before any test and
 * switches off reading redirected input. The last test uses the context serializer alone to read
 * #json-tagged text.
 */
using CommandLine;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using Xunit;

namespace UiPath.Tests;

public class CommandLineTests
{
    static CommandLineTests()
    {
        // The tests' standard input is not the command line's #json input.
        Environment.SetEnvironmentVariable(CommandLineExecutionContext.ENV_VAR_DISABLE_REDIRECTED_INPUT, "1");
    }

    [Verb("echo")]
    public sealed class EchoArguments
    {
        /// <summary>
        /// Required makes the parser refuse "echo" when neither -t nor --text is given.
        /// </summary>
        [Option('t', "text", Required = true)]
        public string Text { get; set; }
    }

    private sealed class EchoHandler : BaseCommandLineHandler<EchoArguments>
    {
        public override string Selector => "echo";

        protected override EchoArguments GetExampleArguments() => new() { Text = "hello" };

        protected override Task<ICommandLineExecuteResult> Execute(EchoArguments args, ICommandLineExecutionContext executionContext)
        {
            // The text "fail" makes the handler throw, which the exception test relies on.
            if (args.Text == "fail")
            {
                throw new InvalidOperationException("asked to fail");
            }

            // Storing the text in the context lets tests tell whether the handler ran at all.
            executionContext.SetValue("Echo", args.Text);
            return Task.FromResult(CommandLineExecuteResult.SuccessWithMessage(args.Text));
        }
    }

    private static ICommandLineService CreateService()
    {
        // Every call builds a new service, so context values never carry over between tests.
        var service = Studio.CommandLine.Program.CreateServiceLocator().ResolveType<ICommandLineService>();
        service.Register(new EchoHandler());
        return service;
    }

    [Fact]
    public async Task UnknownVerbEndsWithTheUnknownCommandCode()
    {
        var result = await CreateService().TryExecute(new[] { "nosuchverb" });

        // An unknown verb must end with exit code 127, not the generic 1.
        Assert.Equal(127, result.ExitCode);
    }

    [Fact]
    public async Task VerbRunsItsHandlerWithTheParsedArguments()
    {
        var service = CreateService();
        var result = await service.TryExecute(new[] { "echo", "--text", "abc" });

        Assert.Equal(0, result.ExitCode);
        Assert.Equal("abc", result.Message);
        Assert.True(service.ExecutionContext.TryGetValue("Echo", out string echoed));
        Assert.Equal("abc", echoed);
    }

    [Fact]
    public async Task MissingRequiredOptionPutsTheHelpIntoTheContext()
    {
        var service = CreateService();
        var result = await service.TryExecute(new[] { "echo" });

        Assert.Equal(1, result.ExitCode);
        // On a parse failure the help text is stored under "Help", and it names the missing
        // option.
        Assert.True(service.ExecutionContext.TryGetValue("Help", out string help));
        Assert.Contains("text", help);
    }

    [Fact]
    public async Task UnknownOptionEndsWithAnErrorAndRunsNothing()
    {
        var service = CreateService();
        var result = await service.TryExecute(new[] { "echo", "-t", "abc", "--bogus" });

        Assert.Equal(1, result.ExitCode);
        // No "Echo" value in the context shows that the handler never ran.
        Assert.False(service.ExecutionContext.TryGetValue("Echo", out string _));
    }

    [Fact]
    public async Task HandlerExceptionBecomesAGenericError()
    {
        var result = await CreateService().TryExecute(new[] { "echo", "-t", "fail" });

        Assert.Equal(1, result.ExitCode);
        // The exception's message becomes the result message, with exit code 1.
        Assert.Equal("asked to fail", result.Message);
    }

    [Fact]
    public void JsonTaggedInputIsReadIntoTheContext()
    {
        var serializer = new CommandLineExecutionContextSerializer();
        // The payload sits between two #json markers, and TryRead reports success once it has
        // parsed the payload.
        Assert.True(serializer.TryRead("#json{\"Project\":\"a.json\"}#json"));

        Assert.True(serializer.TryGetValue("Project", out string project));
        Assert.Equal("a.json", project);
    }
}
