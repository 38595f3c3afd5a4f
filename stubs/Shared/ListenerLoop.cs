// Shared by the HTTP stand-in servers (stubs/*Server link this file): the accept loop of their
// HttpListener on 127.0.0.1, and their command line with the data file they serve. Each server
// keeps its own routes and answers.
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StandIns;

internal static class ListenerLoop
{
    /// <summary>Starts the listener and hands each request it accepts to serve on a pool thread, until the listener closes.</summary>
    public static void Start(HttpListener listener, Action<HttpListenerContext> serve)
    {
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }
                _ = Task.Run(() => serve(context));
            }
        });
    }

    /// <summary>Answers with the status and the JSON body (empty when there is none), and closes the response.</summary>
    public static void WriteJson(HttpListenerResponse response, int status, JsonNode body)
    {
        var bytes = Encoding.UTF8.GetBytes(body?.ToJsonString() ?? "");
        response.StatusCode = status;
        response.ContentType = "application/json";
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes);
        response.Close();
    }

    /// <summary>
    /// A server's program: "name port [data file]" starts the server on that port with the data the JSON file holds
    /// (read as TData, property names in camel case; none without a file), and serves until standard input closes.
    /// </summary>
    public static int Run<TData>(string[] args, string name, Func<int, TData, (IDisposable Server, string Listening)> start) where TData : new()
    {
        if (args.Length is < 1 or > 2 || !int.TryParse(args[0], out var port))
        {
            Console.Error.WriteLine($"usage: {name} <port> [<data file>.json]");
            return 2;
        }

        var data = args.Length == 2 ? JsonSerializer.Deserialize<TData>(File.ReadAllText(args[1]), JsonSerializerOptions.Web) : new TData();
        var (server, listening) = start(port, data);
        using (server)
        {
            Console.WriteLine(listening);
            while (Console.In.ReadLine() != null) { }
        }
        return 0;
    }
}
