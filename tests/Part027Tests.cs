using UiPath.Studio.Contracts.Utils;
using Xunit;

namespace UiPath.Tests;

public class Part027Tests
{
    [Fact]
    public void ProgressTracker_reports_the_percentage_of_done_items()
    {
        var reported = new List<double?>();
        var tracker = new ProgressTracker((value, _) => reported.Add(value), 4);

        tracker.IncrementDoneItems();
        tracker.IncrementDoneItems(2);

        Assert.Equal(new double?[] { 25, 75 }, reported);
    }

    [Fact]
    public void FilePathExtensions_expands_variables_and_keeps_only_the_user_name()
    {
        var environment = new Dictionary<string, string> { ["USERNAME"] = @"CORP\jdoe", ["ROOT"] = "/data" };

        Assert.Equal("/data/jdoe/Main.xaml", "%ROOT%/%USERNAME%/Main.xaml".GetExpandedPath(environment));
        Assert.Equal("https://host/%ROOT%", "https://host/%ROOT%".GetExpandedPath(environment));
        Assert.True("/data/Main.XAML".HasWorkflowExtension());
    }
}
