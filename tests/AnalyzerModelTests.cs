using Xunit;

namespace UiPath.Tests;

/// <summary>
/// The start's analyze verb on projects that need the analyzer's models (flowcharts), rules whose Get
/// asks for a service, the display names the duplication rules walk and the workflows' validation.
/// </summary>
[Collection(nameof(AnalyzerTests))]
public class AnalyzerModelTests
{
    [Fact]
    public async Task FlowchartLoopAndUnreachableStepReachTheRules()
    {
        var result = await AnalyzerSample.AnalyzeVerb("FlowProject");

        Assert.Contains("ST-REL-006", result.Message);
        Assert.Contains("Unreachable activities: 'Orphan Wait'", result.Message);
    }

    [Fact]
    public async Task RuleWhoseGetTakesTheConfigurationServiceIsLoaded()
    {
        var result = await AnalyzerSample.AnalyzeVerb("SumProject");

        Assert.Contains("ST-NMG-004", result.Message);
    }

    [Fact]
    public async Task ArgumentsOfActivitiesAreNoDuplicateDisplayNames()
    {
        var result = await AnalyzerSample.AnalyzeVerb("SumProject");

        Assert.Contains("Display name duplication: 'Set Total'", result.Message);
        Assert.DoesNotContain("'Value'", result.Message);
        Assert.DoesNotContain("'To'", result.Message);
    }

    [Fact]
    public async Task ExpressionThatDoesNotCompileFailsValidationAndNoRuleRuns()
    {
        var result = await AnalyzerSample.AnalyzeVerb("BrokenProject");

        Assert.Contains("Main.xaml : Compiler error(s) encountered processing expression \"in_Amountz.Sum()\"", result.Message);
        Assert.DoesNotContain("ST-", result.Message);
    }
}
