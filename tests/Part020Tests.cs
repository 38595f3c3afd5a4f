/*
 * Runs single rules of the analyzer's rules library against the BadProject sample and checks the
 * messages they raise. Messages writes an optional rules configuration to a temp file and runs the
 * analysis with the given package list. It keeps only the descriptions whose error code equals the
 * rule id. Parameters builds the JSON configuration that sets one rule's parameters. The last test
 * reads a workflow XAML itself and calls a migration rule's Inspect directly on the model.
 */
using System.Reflection;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer;
using UiPath.Studio.Analyzer.Inspection;
using UiPath.Studio.Analyzer.Models;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// Rules of the rules library (part 020), run by the analysis engine on
/// tests/data/analyzer/BadProject with their parameters given in a rules configuration file.
/// </summary>
public class Part020Tests
{
    /// <summary>The descriptions of one rule's messages on BadProject, with the project's packages and a rules config.</summary>
    private static async Task<string[]> Messages(string ruleId, string rulesConfig = null, params (string Name, string Version)[] packages)
    {
        // With no configuration given, a null file path is what reaches Analyze.
        string file = null;
        if (rulesConfig != null)
        {
            file = Path.GetTempFileName();
            File.WriteAllText(file, rulesConfig);
        }
        var messages = await AnalyzerSample.Analyze("BadProject", file, packages: packages);
        // Messages from every other rule are dropped, and only the descriptions are kept, in the
        // order the analysis returned them.
        return messages.Where(m => m.ErrorCode == ruleId).Select(m => m.Description).ToArray();
    }

    /// <summary>
    /// In the $$ raw string, {{ }} interpolates and single braces are literal JSON. For example,
    /// ("ST-USG-014", ("ProhibitedPackages", "UiPath.Mail.*")) gives { "Rules": [ { "RuleId":
    /// "ST-USG-014", "Parameters": [ { "Name": "ProhibitedPackages", "Value": "UiPath.Mail.*" } ] }
    /// ] }.
    /// </summary>
    private static string Parameters(string ruleId, params (string Name, string Value)[] parameters) =>
        $$"""{ "Rules": [ { "RuleId": "{{ruleId}}", "Parameters": [ {{string.Join(", ", parameters.Select(p => $$"""{ "Name": "{{p.Name}}", "Value": "{{p.Value}}" }"""))}} ] } ] }""";

    [Fact]
    public async Task UnusedVariablesAreReportedAndUsedOnesAreNot()
    {
        var messages = await Messages("ST-USG-009");

        // BadProject is expected to hold exactly two unused variables, one of them named bad_Name.
        Assert.Equal(2, messages.Length);
        Assert.Contains(messages, m => m.Contains("'bad_Name'"));
    }

    [Fact]
    public async Task RequiredPackagesReportOnlyThePackagesTheProjectLacks()
    {
        // The value lists packages separated by commas, each with an optional version condition.
        // The project supplies only the system activities at 23.10.2, which meets >= 23.4.0, so
        // only the Excel package is reported.
        var config = Parameters("ST-USG-027", ("RequiredPackages", "UiPath.System.Activities >= 23.4.0, UiPath.Excel.Activities"));

        var messages = await Messages("ST-USG-027", config, ("UiPath.System.Activities", "23.10.2"));

        Assert.Equal(["Required package missing: 'UiPath.Excel.Activities'"], messages);
    }

    [Fact]
    public async Task RequiredPackageInAVersionBelowTheRangeIsMissing()
    {
        var config = Parameters("ST-USG-027", ("RequiredPackages", "UiPath.System.Activities >= 23.4.0"));

        // The installed 22.10.3 is below 23.4.0, so the requirement is not met and one message is
        // raised.
        Assert.Single(await Messages("ST-USG-027", config, ("UiPath.System.Activities", "22.10.3")));
    }

    [Fact]
    public async Task ProhibitedPackagesAreReported()
    {
        // The wildcard UiPath.Mail.* matches UiPath.Mail.Activities, and the message names the
        // package together with its version.
        var config = Parameters("ST-USG-014", ("ProhibitedPackages", "UiPath.Mail.*"));

        var messages = await Messages("ST-USG-014", config, ("UiPath.System.Activities", "23.10.2"), ("UiPath.Mail.Activities", "1.20.0"));

        Assert.Equal(["Restricted packages usage: 'UiPath.Mail.Activities 1.20.0'"], messages);
    }

    [Fact]
    public async Task PackagesOutsideTheAllowedListAreReported()
    {
        // With an allow list, each package not on it is reported, which gives the same single
        // message as the prohibited pattern above.
        var config = Parameters("ST-USG-014", ("AllowedPackages", "UiPath.System.Activities"));

        var messages = await Messages("ST-USG-014", config, ("UiPath.System.Activities", "23.10.2"), ("UiPath.Mail.Activities", "1.20.0"));

        Assert.Equal(["Restricted packages usage: 'UiPath.Mail.Activities 1.20.0'"], messages);
    }

    [Fact]
    public async Task ProhibitedActivitiesAreReported()
    {
        // The activity is named by its full type name, and the one Delay in BadProject is expected
        // to carry the display name Wait Five Seconds.
        var config = Parameters("ST-USG-026", ("ProhibitedActivities", "System.Activities.Statements.Delay"));

        var messages = await Messages("ST-USG-026", config);

        Assert.Single(messages);
        Assert.Contains("Wait Five Seconds", messages[0]);
    }

    [Fact]
    public async Task ActivitiesOutsideTheAllowedListAreReported()
    {
        // With only Sequence allowed, the Delay is expected to be the one activity reported.
        var config = Parameters("ST-USG-026", ("AllowedActivities", "System.Activities.Statements.Sequence"));

        var messages = await Messages("ST-USG-026", config);

        Assert.Single(messages);
        Assert.Contains("Wait Five Seconds", messages[0]);
    }

    [Fact]
    public void DuplicateIdRefsUnderAnActivityWithoutIdRefAreReported()
    {
        var file = Path.GetTempFileName();
        // Both inner sequences share the IdRef Sequence_1 while their parent has none, and two
        // messages are expected, one for each holder of the duplicate.
        File.WriteAllText(file, """
            <Activity x:Class="Main" xmlns="http://schemas.microsoft.com/netfx/2009/xaml/activities"
             xmlns:sap2010="http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
              <Sequence DisplayName="Outer">
                <Sequence DisplayName="First" sap2010:WorkflowViewState.IdRef="Sequence_1" />
                <Sequence DisplayName="Second" sap2010:WorkflowViewState.IdRef="Sequence_1" />
              </Sequence>
            </Activity>
            """);
        // The XAML is read into a workflow model with Visual Basic as the expression language, and
        // the rule then inspects that model without the analysis engine.
        var workflow = WorkflowModelReader.Read(file, new ProjectSummaryModel { ExpressionLanguage = "VisualBasic" });
        // The migration rules are not among those the analysis engine loads; this one is taken from its class.
        var rule = (Rule<IWorkflowModel>)typeof(RuleLoader).Assembly.GetType("UiPath.Studio.RulesLibrary.Rules.ProjectMigration.ProjectMigrationUniqueRefIds")
            .GetMethod("Get", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

        var result = rule.Inspect(workflow);

        Assert.True(result.HasErrors);
        Assert.Equal(2, result.InspectionMessages.Count());
    }
}
