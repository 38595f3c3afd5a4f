// Stand-in for the orchestration server's folder API (see Program.cs): folders made with
// POST odata/Folders, the users assigned to them and the roles each user holds in each folder.
using System.Text.Json.Nodes;

namespace OrchestratorServer;

public sealed class Folders
{
    private const string Actions = "odata/Folders/UiPath.Server.Configuration.OData.";

    private sealed record User(long Id, Guid Key, string UserName);

    private readonly object _lock = new();
    private readonly List<JsonObject> _folders = new();
    private readonly List<User> _users = new();
    /// <summary>
    /// Folders, users and role grants live only in this process's memory and are lost when it
    /// stops, whereas the real orchestration server persists them.
    /// </summary>
    private readonly Dictionary<(long Folder, long User), SortedSet<string>> _roles = new();

    public void Map(Server server)
    {
        server.Map("POST", "odata/Folders", c => Locked(() => Add(c.Json.AsObject())));
        server.Map("GET", Actions + @"GetByKey\(identifier=(?<key>[^)]+)\)", c => Locked(() => GetByKey(Guid.Parse(c["key"]))));
        server.Map("GET", Actions + @"GetFoldersPage\(expandedParentIds=\[(?<ids>[^\]]*)\],skip=(?<skip>\d+),take=(?<take>\d+)\)",
            c => Locked(() => Page(Ids(c["ids"]), int.Parse(c["skip"]), int.Parse(c["take"]))));
        server.Map("GET", Actions + @"GetUsersForFolder\(key=(?<key>\d+),includeInherited=(?<inherited>true|false)\)",
            c => Locked(() => UsersForFolder(long.Parse(c["key"]), c["inherited"] == "true")));
        server.Map("GET", Actions + @"GetUsersToAssign\(folderId=(?<id>\d+)\)", c => Locked(() => UsersToAssign(long.Parse(c["id"]))));
        server.Map("POST", Actions + "AssignUsers", c => Locked(() => AssignUsers(c.Json)));
        server.Map("POST", Actions + "AssignDomainUser", c => Locked(() => AssignByName(c.Json, Reply.NoContent)));
        server.Map("POST", Actions + "AssignDirectoryUser", c => Locked(() => AssignByName(c.Json, new Reply(200))));
        server.Map("POST", @"odata/Folders\((?<key>\d+)\)/UiPath.Server.Configuration.OData.RemoveUserFromFolder",
            c => Locked(() => Remove(long.Parse(c["key"]), _users.FirstOrDefault(u => u.Id == (long?)c.Json?["UserId"]))));
        server.Map("POST", @"odata/Folders\((?<key>\d+)\)/UiPath.Server.Configuration.OData.RemoveUserFromFolderByKey",
            c => Locked(() => Remove(long.Parse(c["key"]), _users.FirstOrDefault(u => u.Key.ToString() == (string)c.Json?["UserKey"]))));
        server.Map("GET", Actions + @"GetAllRolesForUser\(username='(?<name>[^']*)',skip=(?<skip>\d+),take=(?<take>\d+)\)",
            c => Locked(() => RolesOfUser(c["name"], c.Query["searchText"], int.Parse(c["skip"]), int.Parse(c["take"]))));
    }

    private Reply Locked(Func<Reply> handle)
    {
        lock (_lock)
        {
            return handle();
        }
    }

    private static long[] Ids(string list) =>
        list.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToArray();

    private JsonObject Folder(long id) => _folders.FirstOrDefault(f => (long)f["Id"] == id);

    private Reply Add(JsonObject folder)
    {
        var parentId = (long?)folder["ParentId"];
        var parent = parentId == null ? null : Folder(parentId.Value);
        if (parentId != null && parent == null)
        {
            return Reply.Error(400, $"no folder {parentId}");
        }
        folder["Id"] = _folders.Count + 1L;
        folder["Key"] ??= Guid.NewGuid().ToString();
        folder["FullyQualifiedName"] ??= parent == null ? (string)folder["DisplayName"] : $"{parent["FullyQualifiedName"]}/{folder["DisplayName"]}";
        _folders.Add(folder);
        return Reply.Json(folder, 201);
    }

    private Reply GetByKey(Guid key)
    {
        var folder = _folders.FirstOrDefault(f => Guid.Parse((string)f["Key"]) == key);
        return folder == null ? Reply.Error(404, $"no folder with key {key}") : Reply.Json(folder.DeepClone());
    }

    // The top folders and the children of each expanded folder, in the order they were made.
    private Reply Page(long[] expandedParentIds, int skip, int take) =>
        Value(_folders.Where(f => (long?)f["ParentId"] is not { } p || expandedParentIds.Contains(p)).Skip(skip).Take(take).Select(f => f.DeepClone()));

    private Reply UsersForFolder(long folderId, bool includeInherited)
    {
        if (Folder(folderId) == null)
        {
            return Reply.Error(404, $"no folder {folderId}");
        }
        var folders = new List<long>();
        for (var f = Folder(folderId); f != null; f = includeInherited && (long?)f["ParentId"] is { } p ? Folder(p) : null)
        {
            folders.Add((long)f["Id"]);
        }
        return Value(_users
            .Select(u => (User: u, Roles: folders.SelectMany(f => _roles.GetValueOrDefault((f, u.Id)) ?? []).Distinct().Order().ToArray()))
            .Where(x => x.Roles.Length > 0)
            .Select(x => new JsonObject { ["UserId"] = x.User.Id, ["UserName"] = x.User.UserName, ["Roles"] = Strings(x.Roles) }));
    }

    private Reply UsersToAssign(long folderId) =>
        Value(_users.Where(u => !_roles.ContainsKey((folderId, u.Id)))
            .Select(u => new JsonObject { ["Id"] = u.Id, ["Key"] = u.Key.ToString(), ["UserName"] = u.UserName }));

    private Reply AssignUsers(JsonNode request)
    {
        var folders = request["FolderIds"]?.AsArray().Select(n => (long)n).ToArray() ?? [];
        var users = request["UserIds"]?.AsArray().Select(n => (long)n).ToArray() ?? [];
        if (folders.FirstOrDefault(f => Folder(f) == null) is var missingFolder && missingFolder != 0)
        {
            return Reply.Error(404, $"no folder {missingFolder}");
        }
        if (users.FirstOrDefault(u => _users.All(x => x.Id != u)) is var missingUser && missingUser != 0)
        {
            return Reply.Error(404, $"no user {missingUser}");
        }
        foreach (var folder in folders)
        {
            foreach (var user in users)
            {
                Grant(folder, user, request["Roles"]);
            }
        }
        return Reply.NoContent;
    }

    // A directory user is known to the server from its first assignment on.
    private Reply AssignByName(JsonNode request, Reply done)
    {
        var folderId = (long?)request["FolderId"] ?? 0;
        var name = (string)request["UserName"];
        if (Folder(folderId) == null || string.IsNullOrEmpty(name))
        {
            return Reply.Error(400, "a known FolderId and a UserName are required");
        }
        var user = _users.FirstOrDefault(u => string.Equals(u.UserName, name, StringComparison.OrdinalIgnoreCase));
        if (user == null)
        {
            _users.Add(user = new User(_users.Count + 1, Guid.NewGuid(), name));
        }
        Grant(folderId, user.Id, request["Roles"]);
        return done;
    }

    private void Grant(long folder, long user, JsonNode roles)
    {
        if (!_roles.TryGetValue((folder, user), out var set))
        {
            _roles[(folder, user)] = set = new SortedSet<string>(StringComparer.Ordinal);
        }
        set.UnionWith(roles?.AsArray().Select(r => (string)r) ?? []);
    }

    private Reply Remove(long folderId, User user)
    {
        if (Folder(folderId) == null || user == null || !_roles.Remove((folderId, user.Id)))
        {
            return Reply.Error(404, $"the user is not in folder {folderId}");
        }
        return Reply.NoContent;
    }

    private Reply RolesOfUser(string userName, string searchText, int skip, int take)
    {
        var user = _users.FirstOrDefault(u => string.Equals(u.UserName, userName, StringComparison.OrdinalIgnoreCase));
        if (user == null)
        {
            return Reply.Error(404, $"no user {userName}");
        }
        var roles = _roles.Where(r => r.Key.User == user.Id).SelectMany(r => r.Value).Distinct().Order()
            .Where(r => string.IsNullOrEmpty(searchText) || r.Contains(searchText, StringComparison.OrdinalIgnoreCase))
            .Skip(skip).Take(take);
        return Reply.Json(new JsonObject { ["UserId"] = user.Id, ["UserName"] = user.UserName, ["Roles"] = Strings(roles) });
    }

    private static JsonArray Strings(IEnumerable<string> values) => new(values.Select(v => (JsonNode)v).ToArray());

    private static Reply Value(IEnumerable<JsonNode> items) => Reply.Json(new JsonObject { ["value"] = new JsonArray(items.ToArray()) });
}
