/*
 * Closes a WCF client when a using block ends. If Close fails with a communication or timeout
 * error, the client is aborted and the error is swallowed; any other error aborts and is rethrown.
 * The finalizer path never touches the client.
 */
using System;
using System.ServiceModel;

namespace UiPath.WebClient.Activities.Generator.SOAP
{
    internal class SoapClientScope : IDisposable
    {
        private readonly ICommunicationObject _client;

        private bool _disposed;

        public SoapClientScope(ICommunicationObject client)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
        }

        ~SoapClientScope()
        {
            Dispose(disposing: false);
        }

        void IDisposable.Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            // The flag is set before closing, so a second Dispose returns at once even if the
            // first one threw.
            _disposed = true;
            if (disposing)
            {
                // This logic comes from the auto generated proxy code.

                try
                {
                    _client.Close();
                }
                catch (CommunicationException)
                {
                    _client.Abort();
                }
                catch (TimeoutException)
                {
                    _client.Abort();
                }
                catch (Exception)
                {
                    _client.Abort();
                    // Abort runs first so the client is not left open, and then the original error
                    // propagates to the caller.
                    throw;
                }
            }
        }
    }
}
