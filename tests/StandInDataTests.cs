using System.Diagnostics;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services;
using Xunit;

namespace UiPath.Tests;

// The stand-in servers run as programs, as the README starts them, with the sample data file beside
// each: the clients of parts 025, 014 and 015 get what the files hold. Not in parallel: the robot
// program serves the user's pipe that Part006Tests' robot serves too, and the Postman address is a
// process-wide variable. (Part 004's client can't be pointed at a second server: ConnectionClientBuilder
// keeps the first client of the process.)
[CollectionDefinition(nameof(StandInDataTests), DisableParallelization = true)]
public sealed class StandInDataCollection;

[Collection(nameof(StandInDataTests))]
public sealed class StandInDataTests
{
    private static readonly string Root = FindRoot(new DirectoryInfo(AppContext.BaseDirectory));

    private static string FindRoot(DirectoryInfo folder) => Directory.Exists(Path.Combine(folder.FullName, "stubs")) ? folder.FullName : FindRoot(folder.Parent);

    /// <summary>A stand-in program of the tests' output started with its sample file; ready once it has written its first line, it stops when its standard input closes.</summary>
    private sealed class StandIn : IDisposable
    {
        private readonly Process _process;

        public StandIn(string name, params string[] arguments)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (var argument in arguments.Prepend(Path.Combine(AppContext.BaseDirectory, name + ".dll")).Append(Path.Combine(Root, "stubs", name, "sample.json")))
                start.ArgumentList.Add(argument);
            _process = Process.Start(start);
            _process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            _process.StandardInput.Close();
            _process.WaitForExit();
        }
    }

    [Fact]
    public async Task Postman_program_serves_the_workspaces_of_its_sample_file()
    {
        var port = Part006Tests.FreePort().ToString();
        using var postman = new StandIn("PostmanServer", port);
        Environment.SetEnvironmentVariable("UIPATH_POSTMAN_API_URL", $"http://127.0.0.1:{port}");
        try
        {
            var loaded = await Part025Tests.Service().LoadDocumentAsync("PMAK-alice", default);

            var operation = Assert.Single(loaded.WebServiceInnerObject.Operations);
            Assert.Equal(("Orders", "Team (team)"), (operation.Name, operation.Client));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UIPATH_POSTMAN_API_URL", null);
        }
    }

    [Fact]
    public async Task Robot_and_cloud_programs_serve_the_signed_in_user_of_their_sample_files()
    {
        var port = Part006Tests.FreePort().ToString();
        using var cloud = new StandIn("CloudServicesServer", port);
        using var robot = new StandIn("RobotServiceServer");
        var userOperations = new UserOperationsService(() => null, () => null);

        await userOperations.Initialize();

        Assert.Equal("alice", userOperations.UserInfoWrapper.User?.UserName);
        var settings = new OnlineServicesConnectionSettings();
        settings.UpdateUrls($"http://127.0.0.1:{port}/acme/DefaultTenant", scope => Task.FromResult($"http://127.0.0.1:{port}/acme/{scope}_"));
        Assert.Equal("acme Inc.", (await new CloudInfoService(new CloudApiClient(userOperations)).GetCloudInfoAsync(settings)).OrganizationName);
    }
}
