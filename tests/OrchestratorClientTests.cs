/*
 * Exercises generated REST clients against a local in-process server that each test instance
 * starts on a free port and disposes with the instance. Tests seed folders through plain HTTP
 * posts and then call the folders client and the data client through the same HttpClient, whose
 * base address points at the server. The checks cover folder lookup and paging, user assignment
 * with inherited roles, the write, list, zip and cleanup cycle of a job's files, error statuses
 * turning into HttpOperationException, and the JSON of a queue schedule.
 */
using System.IO.Compression;
using System.Net;
using System.Text;
using Microsoft.Rest;
using Newtonsoft.Json;
using UiPath.Orchestrator.Web.ClientV3;
using Xunit;

namespace UiPath.Tests;

// The REST clients of part 036 against the orchestration-server stand-in (stubs/OrchestratorServer)
// on 127.0.0.1.
public sealed class OrchestratorClientTests : IDisposable
{
    private readonly OrchestratorServer.Server _server;
    private readonly HttpClient _http;

    public OrchestratorClientTests()
    {
        // Each test instance gets its own server on its own port, so tests never share folders,
        // users or files.
        _server = new OrchestratorServer.Server(Part006Tests.FreePort());
        _server.Start();
        // The clients and the seeding posts use relative paths, which are resolved against this
        // base address.
        _http = new HttpClient { BaseAddress = new Uri(_server.BaseAddress) };
    }

    public void Dispose()
    {
        _http.Dispose();
        _server.Dispose();
    }

    private async Task<FolderDto> AddFolder(string name, long? parentId = null)
    {
        // A null ParentId creates a top-level folder.
        var body = JsonConvert.SerializeObject(new FolderDto { DisplayName = name, ParentId = parentId });
        var response = await _http.PostAsync("odata/Folders", new StringContent(body, Encoding.UTF8, "application/json"));
        // EnsureSuccessStatusCode throws on an error status, so a failed seed stops the test here
        // instead of later.
        return JsonConvert.DeserializeObject<FolderDto>(await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task FoldersClient_pages_folders_and_assigns_lists_and_removes_users()
    {
        var root = await AddFolder("Shared");
        var child = await AddFolder("Finance", root.Id);
        var other = await AddFolder("Other");
        var client = new FoldersClient(new NSwagClientConfig(), _http);

        // The fully qualified name joins the parent's and the child's display names with "/".
        Assert.Equal("Shared/Finance", (await client.GetByKeyAsync(child.Key.Value)).Body.FullyQualifiedName);
        var page = await client.GetFoldersPageByExpandedparentidsAndSkipAndTakeAsync(1, 10, new[] { root.Id.Value, 99L });
        Assert.Equal(new[] { "Finance", "Other" }, page.Body.Value.Select(f => f.DisplayName));

        // The first user is assigned Viewer on the root folder and the second user on the
        // unrelated folder, through the two assignment calls.
        await client.AssignDomainUserAsync(new FolderAssignDomainUserRequest { FolderId = root.Id, UserName = "alice", Roles = new[] { "Viewer" } });
        await client.AssignDirectoryUserAsync(new FolderAssignDomainUserRequest { FolderId = other.Id, UserName = "bob", Roles = new[] { "Viewer" } });
        // The first user is offered for assignment to the child, and that entry supplies the id
        // that AssignUsersAsync needs.
        var alice = (await client.GetUsersToAssignAsync(child.Id.Value)).Body.Value.Single(u => u.UserName == "alice");
        await client.AssignUsersAsync(new FolderAssignUsersRequest { FolderIds = new[] { child.Id.Value }, UserIds = new[] { alice.Id.Value }, Roles = new[] { "Admin" } });

        // With inheritance the user appears once, combining Admin from the child with Viewer from
        // the root; without it, only Admin remains.
        var inherited = (await client.GetUsersForFolderAsync(child.Id.Value, includeInherited: true)).Body.Value.Single();
        Assert.Equal("alice", inherited.UserName);
        Assert.Equal(new[] { "Admin", "Viewer" }, inherited.Roles);
        Assert.Equal(new[] { "Admin" }, (await client.GetUsersForFolderAsync(child.Id.Value, includeInherited: false)).Body.Value.Single().Roles);
        // After the assignment, only the second user, who was assigned elsewhere, is still offered
        // for the child.
        Assert.Equal(new[] { "bob" }, (await client.GetUsersToAssignAsync(child.Id.Value)).Body.Value.Select(u => u.UserName));
        // The search text "adm" narrows the user's roles to Admin.
        Assert.Equal(new[] { "Admin" }, (await client.GetAllRolesForUserAsync("alice", 0, 10, searchText: "adm")).Body.Roles);

        // The user is removed by id from the child and by key from the root, and both removals are
        // needed before no direct or inherited assignment is left.
        await client.RemoveUserFromFolderAsync(child.Id.Value, new RemoveUserFromFolderRequest { UserId = alice.Id });
        await client.RemoveUserFromFolderByKeyAsync(root.Id.Value, new RemoveUserByKeyFromFolderRequest { UserKey = alice.Key });
        Assert.Empty((await client.GetUsersForFolderAsync(child.Id.Value, includeInherited: true)).Body.Value);
    }

    [Fact]
    public async Task AutopilotForRobotsDataClient_writes_lists_zips_and_cleans_up_a_jobs_files()
    {
        var job = Guid.NewGuid();
        var client = new AutopilotForRobotsDataClient(new NSwagClientConfig(), _http);

        // The write URI comes back with the HTTP verb to use, and the test then PUTs the file
        // content straight to that URI.
        var write = (await client.GetWriteUriAsync(job, "out/result.json", "application/json")).Body;
        Assert.Equal("PUT", write.Verb);
        (await _http.PutAsync(write.Uri, new StringContent("{}"))).EnsureSuccessStatusCode();
        // The directory URI acts as a prefix, so appending a file name gives that file's URI.
        var dir = (await client.GetWriteDirUriAsync(job, "out")).Body;
        (await _http.PutAsync(dir.Uri + "log.txt", new StringContent("hello"))).EnsureSuccessStatusCode();

        var files = (await client.ListFilesAsync(job, "out", "*.txt")).Body;
        // The size of 5 is the byte length of "hello", and the "*.txt" filter leaves result.json
        // out.
        Assert.Equal(("out/log.txt", 5L), (files.Single().FullPath, files.Single().Size.Value));
        var read = (await client.GetReadDirUriAsync(job, "out")).Body;
        Assert.Equal("hello", await _http.GetStringAsync(read.Uri + "log.txt"));

        // The zip response's content stream is opened as an archive whose entries are named by
        // full path within the job.
        var zip = await client.ZipAsync(job, "out");
        using (var archive = new ZipArchive(await zip.Response.Content.ReadAsStreamAsync()))
        {
            Assert.Equal(new[] { "out/log.txt", "out/result.json" }, archive.Entries.Select(e => e.FullName));
        }

        // Cleanup removes all of the job's files, so a listing without a folder is empty
        // afterwards.
        await client.CleanupAsync(job);
        Assert.Empty((await client.ListFilesAsync(job)).Body);
    }

    [Fact]
    public async Task A_status_other_than_the_expected_one_becomes_an_HttpOperationException_with_the_servers_text()
    {
        var folders = new FoldersClient(new NSwagClientConfig(), _http);
        // An unknown key gives 404, and the client raises HttpOperationException holding the
        // response and the server's text.
        var missing = await Assert.ThrowsAsync<HttpOperationException>(() => folders.GetByKeyAsync(Guid.NewGuid()));
        Assert.Equal(HttpStatusCode.NotFound, missing.Response.StatusCode);
        Assert.Contains("no folder with key", missing.Response.Content);

        // On this fresh server no folder or user exists yet, so the removal also answers 404.
        var notMember = await Assert.ThrowsAsync<HttpOperationException>(() =>
            folders.RemoveUserFromFolderAsync(1, new RemoveUserFromFolderRequest { UserId = 7 }));
        Assert.Equal(HttpStatusCode.NotFound, notMember.Response.StatusCode);

        var autopilot = new AutopilotForRobotsDataClient(new NSwagClientConfig(), _http);
        // Without a file name, the request for a write URI is refused with 400.
        var noName = await Assert.ThrowsAsync<HttpOperationException>(() => autopilot.GetWriteUriAsync(Guid.NewGuid()));
        Assert.Equal(HttpStatusCode.BadRequest, noName.Response.StatusCode);
    }

    [Fact]
    public void A_queue_schedule_sends_its_items_activation_threshold()
    {
        // The threshold passed in must appear in the serialized JSON as ItemsActivationThreshold,
        // with the value 5 here.
        var schedule = ProcessScheduleDto.CreateForQueue(new ReleaseDto { Id = 1 }, queueId: 7, maxJobsForActivation: 3, activationThereshold: 5);
        Assert.Contains("\"ItemsActivationThreshold\":5", JsonConvert.SerializeObject(schedule));
    }
}
