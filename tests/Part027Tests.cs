/*
 * Tests small helpers from the project and contracts libraries: progress reporting, path
 * expansion, profile job sources, template icon keys, exception context text and the
 * information-message shortcut. Each test calls one helper directly. MessageRecorder only keeps
 * the priority of the last message it was asked to create.
 */
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Utils;
using Xunit;

namespace UiPath.Tests;

public class Part027Tests
{
    [Fact]
    public void ProgressTracker_reports_the_percentage_of_done_items()
    {
        var reported = new List<double?>();
        // The total is 4, so each done item is worth 25 percent, and the callback receives the
        // running percentage.
        var tracker = new ProgressTracker((value, _) => reported.Add(value), 4);

        tracker.IncrementDoneItems();
        // Adding 2 brings the count to 3 of 4, reported as 75.
        tracker.IncrementDoneItems(2);

        Assert.Equal(new double?[] { 25, 75 }, reported);
    }

    [Fact]
    public void FilePathExtensions_expands_variables_and_keeps_only_the_user_name()
    {
        // The user name carries a domain prefix, and expansion keeps only the part after the
        // backslash.
        var environment = new Dictionary<string, string> { ["USERNAME"] = @"CORP\jdoe", ["ROOT"] = "/data" };

        Assert.Equal("/data/jdoe/Main.xaml", "%ROOT%/%USERNAME%/Main.xaml".GetExpandedPath(environment));
        // A URL is returned unchanged, with its %ROOT% left unexpanded.
        Assert.Equal("https://host/%ROOT%", "https://host/%ROOT%".GetExpandedPath(environment));
        // The workflow extension check ignores case, so .XAML counts.
        Assert.True("/data/Main.XAML".HasWorkflowExtension());
    }

    [Fact]
    public void ProfileKeys_maps_the_business_profile_to_its_own_job_source()
    {
        Assert.Equal("StudioBusiness", ProfileKeys.ToJobSource(ProfileKeys.Business));
        // Any key other than the business profile falls back to Studio.
        Assert.Equal("Studio", ProfileKeys.ToJobSource("Unknown"));
    }

    [Fact]
    public void TemplateProjectIconKeys_picks_the_icon_by_output_type_and_language()
    {
        Assert.Equal("CustomProcessVBIcon", TemplateProjectIconKeys.GetIconKey(OutputType.Process, ExpressionLanguage.VisualBasic));
        Assert.Equal("CustomLibraryCSharpIcon", TemplateProjectIconKeys.GetIconKey(OutputType.Library, ExpressionLanguage.CSharp));
        Assert.Equal("TestAutomationIcon", TemplateProjectIconKeys.GetIconKey(OutputType.Tests, ExpressionLanguage.CSharp));
    }

    [Fact]
    public void ToStringWithContext_appends_the_context_variables_from_the_resources()
    {
        var exception = new InvalidOperationException("boom");
        // Without context variables, the text equals the plain ToString.
        Assert.Equal(exception.ToString(), exception.ToStringWithContext());

        exception.AddVariableToContext("count", "3");

        var text = exception.ToStringWithContext();
        Assert.StartsWith(exception.ToString(), text);
        // Each context variable is appended after the exception's own text as [name]: value.
        Assert.Contains("[count]: 3", text);
    }

    private sealed class MessageRecorder : IUserMessageService
    {
        public MessagePriority? Priority { get; private set; }

        public IUserMessage NewMessage(MessagePriority priority, string message)
        {
            Priority = priority;
            // No message object is created, and the test reads only the priority.
            return null;
        }
    }

    [Fact]
    public void ShowInformation_shows_an_information_message()
    {
        var service = new MessageRecorder();

        // ShowInformation is expected to go through NewMessage with Info priority.
        service.ShowInformation("Saved.");

        Assert.Equal(MessagePriority.Info, service.Priority);
    }
}
