using Xunit;

namespace UiPath.Tests;

// A workflow expression that does not compile (tests/data/ExpressionError: an Assign whose value names
// in_Amountz where the argument is in_Amounts) stops the pack's compile: the activity compiler's code
// generator compiles each workflow's expressions and fails the workflow on their errors.
[Collection(nameof(PackagerTests))]
public sealed class ExpressionErrorTests
{
    [Fact]
    public async Task Pack_verb_of_a_workflow_whose_expression_does_not_compile_fails_naming_the_workflow_and_the_error()
    {
        var folder = Directory.CreateTempSubdirectory("expression-error-tests").FullName;
        try
        {
            var project = PackSample.CopyData("ExpressionError", folder);
            var output = Path.Combine(folder, "out");

            var result = await PackSample.RunVerb("pack", "-p", project, "-o", output, "-s", Directory.CreateDirectory(Path.Combine(folder, "feed")).FullName);

            Assert.Equal(1, result.ExitCode);
            Assert.Contains($"{Path.Combine(project, "Main.xaml")}: error CS0103: The name 'in_Amountz' does not exist", result.Message);
            Assert.False(Directory.Exists(output) && Directory.EnumerateFiles(output, "*.nupkg").Any());
        }
        finally
        {
            Directory.Delete(folder, recursive: true);
        }
    }
}
