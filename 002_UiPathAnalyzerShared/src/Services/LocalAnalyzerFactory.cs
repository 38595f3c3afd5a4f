/*
 * Creates a workflow analyzer over a local proxy and tears it down again. The constructor builds
 * one service locator and registers the database service in it. Each CreateWorkflowAnalyzer call
 * disposes the previous proxy factory, builds a new one from that locator, sets the callback,
 * creates the proxy and performs the handshake. DisposeAsync shuts down the last analyzer before
 * it disposes the proxy factory, while Dispose only disposes the factory.
 */
using System;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Ipc.Shared;
using UiPath.Studio.Ipc.Shared.Services;

namespace UiPath.Analyzer.Shared.Services
{
    public sealed class LocalAnalyzerFactory : ILocalAnalyzerFactory
    {
        private readonly IServiceLocator _analyzerServiceLocator;
        private readonly AnalyzerLocalProxyFactory.Factory _createFactory;
        private readonly IWorkflowAnalyzerCallback _analyzerCallback;
        /// <summary>
        /// Holds only the analyzer from the latest CreateWorkflowAnalyzer call, and that is the one
        /// DisposeAsync shuts down.
        /// </summary>
        private IWorkflowAnalyzer _analyzerService;
        private ILocalAnalyzerProxyFactory _analyzerProxyFactory;

        public LocalAnalyzerFactory(Func<IServiceLocator> serviceLocatorFactory, IWorkflowAnalyzerCallback analyzerCallback, AnalyzerLocalProxyFactory.Factory createFactory, IDataBaseService dataBaseService)
        {
            _analyzerServiceLocator = serviceLocatorFactory();
            _createFactory = createFactory;
            _analyzerCallback = analyzerCallback;
            _analyzerServiceLocator.RegisterInstance(dataBaseService);
        }

        public async Task<IWorkflowAnalyzer> CreateWorkflowAnalyzer()
        {
            // The old proxy factory is disposed before it is replaced, so at most one stays alive;
            // on the first call the field is null and nothing is disposed.
            _analyzerProxyFactory?.Dispose();
            _analyzerProxyFactory = _createFactory(_analyzerServiceLocator);

            // The callback is set before CreateProxy, and the handshake client wraps the same
            // callback object, so the proxy and the client share one callback.
            _analyzerProxyFactory.SetCallback(_analyzerCallback);
            _analyzerService = await _analyzerProxyFactory.CreateProxy();
            await _analyzerService.Handshake(new(new HandshakeArgs()) { Client = new LocalProxyIpcClient(_analyzerCallback) });
            return _analyzerService;
        }

        public void Dispose()
        {
            _analyzerProxyFactory?.Dispose();
        }

        public async ValueTask DisposeAsync()
        {
            try
            {
                // If no analyzer was created yet, the null check falls back to a completed task
                // and no shutdown is sent.
                await (_analyzerService?.Shutdown() ?? Task.CompletedTask);
            }
            catch (Exception ex)
            {
                //Since the analyzer process will be killed after we kill the candidate process, this call could fail silently in some cases
                ex.Trace();
            }
            finally
            {
                // Runs whether or not Shutdown threw, because the exception is only traced and
                // never rethrown.
                _analyzerProxyFactory?.Dispose();
            }
        }

        /// <summary>
        /// Takes the constructor's runtime arguments except createFactory.
        /// </summary>
        public delegate ILocalAnalyzerFactory Factory(Func<IServiceLocator> serviceLocatorFactory, IWorkflowAnalyzerCallback analyzerCallback, IDataBaseService dataBaseService);
    }
}
