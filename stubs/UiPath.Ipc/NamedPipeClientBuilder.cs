// Stand-in for the IDE maker's named-pipe IPC library (UiPath.Ipc.NamedPipe): the builder-style
// named-pipe client with a callback instance, kept beside the IpcClient it fills in.
using UiPath.Ipc.Transport.NamedPipe;

namespace UiPath.Ipc
{
    /// <summary>A client's connection, as handed to a connection factory.</summary>
    public sealed class Connection
    {
        private Connection()
        {
        }
    }
}

namespace UiPath.Ipc.NamedPipe
{
    public class NamedPipeClientBuilder<TInterface, TCallbackInterface>
        where TInterface : class
        where TCallbackInterface : class
    {
        private readonly NamedPipeClientTransport _transport;
        private readonly IpcClient _client;
        private TCallbackInterface _callback;

        public NamedPipeClientBuilder(string pipeName, IServiceProvider serviceProvider)
        {
            _transport = new NamedPipeClientTransport { PipeName = pipeName };
            _client = new IpcClient { Transport = _transport, ServiceProvider = serviceProvider };
        }

        /// <summary>Answers the server's callbacks; without it they are resolved from the service provider.</summary>
        public NamedPipeClientBuilder<TInterface, TCallbackInterface> CallbackInstance(TCallbackInterface callback)
        {
            _callback = callback;
            return this;
        }

        public NamedPipeClientBuilder<TInterface, TCallbackInterface> AllowImpersonation()
        {
            _transport.AllowImpersonation = true;
            return this;
        }

        /// <summary>
        /// Runs before each new connection; it is given no current connection, and a null result keeps
        /// the named-pipe connection the client makes itself.
        /// </summary>
        public NamedPipeClientBuilder<TInterface, TCallbackInterface> ConnectionFactory(Func<Connection, CancellationToken, Task<Connection>> factory)
        {
            _client.BeforeConnect = ct => factory(null, ct);
            return this;
        }

        public NamedPipeClientBuilder<TInterface, TCallbackInterface> BeforeCall(Func<CallInfo, CancellationToken, Task> beforeCall)
        {
            _client.BeforeOutgoingCall = beforeCall;
            return this;
        }

        public NamedPipeClientBuilder<TInterface, TCallbackInterface> TaskScheduler(TaskScheduler scheduler)
        {
            _client.Scheduler = scheduler;
            return this;
        }

        public TInterface Build()
        {
            _client.Callbacks = new ContractCollection { { typeof(TCallbackInterface), _callback } };
            return _client.GetProxy<TInterface>();
        }
    }
}
