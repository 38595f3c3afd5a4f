// Stand-in for the browser-extension setup program (SetupExtensions.exe) that 013's
// SetupExtensionsLauncher starts from the common directory. It appends each command line it is
// given to SetupExtensions.log beside itself, keeps the installed extensions in
// SetupExtensions.state.json there, prints the installation status as JSON for /status-user and
// /status-admin, and installs, uninstalls or cleans up on the commands it lists in that status.
// With /deferred-collected-ui it sends one framed message batch (4-byte length, UTF-8 JSON) and
// records the reply. Exit code 0 on success, 1 when the command cannot be done, 2 when unknown.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var folder = AppContext.BaseDirectory;
File.AppendAllText(Path.Combine(folder, "SetupExtensions.log"), string.Join(" ", args) + Environment.NewLine);

string[] extensions = { "Chrome", "Firefox", "Edge" };
var statePath = Path.Combine(folder, "SetupExtensions.state.json");
var state = File.Exists(statePath)
    ? JsonSerializer.Deserialize<Dictionary<string, List<string>>>(File.ReadAllText(statePath))
    : new Dictionary<string, List<string>>();

string Value(string name) => args.FirstOrDefault(a => a.StartsWith(name + "="))?.Substring(name.Length + 1);
bool Has(string name) => args.Contains(name);

if (Has("/status-user") || Has("/status-admin"))
{
    var status = new JsonObject();
    foreach (var extension in extensions)
    {
        var installed = state.TryGetValue(extension, out var products);
        var install = "/install-" + extension.ToLowerInvariant();
        var uninstall = "/uninstall-" + extension.ToLowerInvariant();
        status[extension] = new JsonObject
        {
            ["IsInstalled"] = installed,
            ["CanInstallExtension"] = true,
            ["CanUninstallExtension"] = installed,
            ["InstallCommand"] = install,
            ["UninstallCommand"] = uninstall,
            ["NeedsAdminRights"] = Has("/status-admin"),
            ["InstallMethods"] = new JsonArray(new JsonObject
            {
                ["Name"] = "Default",
                ["IsInstalled"] = installed,
                ["InstallCommand"] = install,
                ["UninstallCommand"] = uninstall,
                ["CanInstall"] = true,
                ["CanUninstall"] = installed
            }),
            ["ProductReferences"] = new JsonArray((products ?? new List<string>()).Select(p => (JsonNode)p).ToArray()),
            ["CleanupExtensionsForProductCommand"] = "/cleanup-extensions-for-product"
        };
    }
    Console.Out.Write(status.ToJsonString());
    return 0;
}

var product = Value("/product-name") ?? "";
int code;
var command = args.FirstOrDefault(a => a.StartsWith("/install-") || a.StartsWith("/uninstall-") || a.StartsWith("/cleanup-extensions-for-product"));
var target = command == null ? null : extensions.FirstOrDefault(e => command.EndsWith("-" + e.ToLowerInvariant()));
if (command == null || (!command.StartsWith("/cleanup") && target == null))
{
    code = 2;
}
else if (command.StartsWith("/install-"))
{
    var products = state.TryGetValue(target, out var list) ? list : state[target] = new List<string>();
    if (product.Length > 0 && !products.Contains(product))
    {
        products.Add(product);
    }
    code = 0;
}
else if (command.StartsWith("/uninstall-"))
{
    code = state.Remove(target) ? 0 : 1;
}
else
{
    foreach (var extension in state.Keys.ToList())
    {
        state[extension].Remove(product);
        if (state[extension].Count == 0)
        {
            state.Remove(extension);
        }
    }
    code = 0;
}
File.WriteAllText(statePath, JsonSerializer.Serialize(state));

if (Has("/deferred-collected-ui"))
{
    var messages = new JsonObject
    {
        ["messages"] = new JsonArray(new JsonObject
        {
            ["id"] = "result",
            ["text"] = code == 0 ? "The command completed." : "The command failed.",
            ["buttons"] = "OK",
            ["icon"] = code == 0 ? "Information" : "Error",
            ["parameters"] = new JsonObject { ["browserName"] = target ?? "" }
        })
    };
    var output = Console.OpenStandardOutput();
    var payload = Encoding.UTF8.GetBytes(messages.ToJsonString());
    output.Write(BitConverter.GetBytes((uint)payload.Length));
    output.Write(payload);
    output.Flush();

    var input = Console.OpenStandardInput();
    var size = new byte[4];
    input.ReadExactly(size);
    var reply = new byte[BitConverter.ToUInt32(size)];
    input.ReadExactly(reply);
    File.AppendAllText(Path.Combine(folder, "SetupExtensions.log"), "reply " + Encoding.UTF8.GetString(reply) + Environment.NewLine);
}
return code;
