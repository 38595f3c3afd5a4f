// Shared by the HTTP stand-in servers (stubs/*Server link this file): the accept loop of their
// HttpListener on 127.0.0.1. Each server keeps its own routes and answers.
using System.Net;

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
}
