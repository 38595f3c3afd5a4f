/*
 * Base class for activities that make one SOAP call. ExecuteAsync reads the workflow arguments and
 * picks one credential type. It then builds a binding and address from that type and has the
 * subclass create the client. Next it sets the timeout, credentials and HTTP headers, and awaits
 * the subclass's call. The result is returned as a delegate, so Response is only written when the
 * inherited EndExecute runs that delegate against the activity context.
 */
using System;
using System.ComponentModel;
using System.Activities;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using UiPath.WebClient.Activities.Generator.Code;
using Microsoft.VisualBasic.Activities;

namespace UiPath.WebClient.Activities.Generator.SOAP
{
    public abstract class BaseSoapActivity<TRequest, TResponse, TClient, TChannel> : AsyncTaskCodeActivity
        where TClient : ClientBase<TChannel>, new()
        where TChannel : class
    {
        private const int _defaultTimeout = 30000; // 30 seconds

        internal BaseSoapActivity(string endpoint, ConnectionType connectionType)
        {
            // The endpoint is wrapped in double quotes so the default EndPoint argument is a
            // Visual Basic string literal, for example endpoint abc becomes the expression "abc".
            this.EndPoint = new InArgument<string>(new VisualBasicValue<string>($"\"{endpoint}\""));
            this.ConnectionType = connectionType;
        }

        /// <summary>
        /// Subclasses perform the actual service operation on an already configured client; the
        /// returned task's result becomes the Response value.
        /// </summary>
        internal abstract Task<TResponse> InvokeClientMethodAsync(TClient client, TRequest request);

        /// <summary>
        /// Receives the binding and address chosen from ConnectionType and the credential type, and
        /// must return a client built on them.
        /// </summary>
        internal abstract TClient CreateClient(ServerEndpoint serverEndpoint);

        [Category("Client")]
        public InArgument<TRequest> Request { get; set; }

        [Category("Client")]
        public OutArgument<TResponse> Response { get; set; }

        [Category("Server")]
        public InArgument<string> EndPoint { get; set; }

        [Category("Server")]
        public ConnectionType ConnectionType { get; set; }

        [Category("Simple Authentication")]
        public InArgument<string> Username { get; set; }

        [Category("Simple Authentication")]
        public InArgument<string> Password { get; set; }

        [Category("Windows Authentication")]
        public bool UseWindowsCredentials { get; set; }

        [Category("Client Certificate Authentication")]
        public InArgument<string> ClientCertificate { get; set; }

        [Category("Client Certificate Authentication")]
        public InArgument<string> ClientCertificatePassword { get; set; }

        public InArgument<System.Collections.Generic.Dictionary<string, string>> Headers { get; set; }

        /// <summary>
        /// The default of 30000 milliseconds becomes the channel's OperationTimeout in
        /// ExecuteAsync, which is 30 seconds.
        /// </summary>
        [DisplayName("Timeout (milliseconds)")]
        [Category("Common")]
        [DefaultValue(_defaultTimeout)]
        public InArgument<int> TimeoutMS { get; set; } = _defaultTimeout;

        /// <summary>
        /// A value naming an existing file is loaded as a certificate file. Any other value is
        /// searched by subject name in the current user's Personal store, and the first match is used.
        /// If nothing matches, it only traces, and the call goes out without a certificate.
        /// </summary>
        public static void SetClientCertificate(TClient client, string clientCertificate, string clientCertificatePassword)
        {
            // By default, no certificate is required. A client can still send a certificate.
            if (string.IsNullOrWhiteSpace(clientCertificate))
                return;

            // A path to an existing file wins over a store lookup, so a subject name that happens
            // to match a file name is loaded as a file.
            if (File.Exists(clientCertificate))
            {
                // An empty or whitespace password uses the constructor without a password.
                if (string.IsNullOrWhiteSpace(clientCertificatePassword))
                    client.ClientCredentials.ClientCertificate.Certificate = new X509Certificate2(clientCertificate);
                else
                    client.ClientCredentials.ClientCertificate.Certificate = new X509Certificate2(clientCertificate, clientCertificatePassword);
            }
            else
            {
                var store = new X509Store(StoreName.My);
                store.Open(OpenFlags.ReadOnly);
                // With validOnly false, expired or untrusted certificates also match, and when
                // several match only the first is used.
                var certs = store.Certificates.Find(X509FindType.FindBySubjectName, clientCertificate, validOnly: false);
                if (certs.Count > 0)
                    client.ClientCredentials.ClientCertificate.Certificate = certs[0];
                else
                    Trace.TraceInformation($"Soap Client: No certificate was found for subject name: {clientCertificate}");

                store.Close();
            }
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
            var endpoint = this.EndPoint.Get(context);
            var username = this.Username.Get(context);
            var password = this.Password.Get(context);
            var clientCertificate = this.ClientCertificate.Get(context);
            var clientCertificatePassword = this.ClientCertificatePassword.Get(context);
            // Username is checked with IsNullOrWhiteSpace but password with IsNullOrEmpty, so
            // username bob with password of a single space still selects Basic.
            var credentialType = HttpClientCredentialType.None;
            var httpRequestHeaders = Headers.Get(context);

            // Priority of the credentials: Simple Auth > Windows Auth > Certificate > None
            if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrEmpty(password))
                credentialType = HttpClientCredentialType.Basic;
            else if (UseWindowsCredentials)
                credentialType = HttpClientCredentialType.Windows;
            else if (!string.IsNullOrWhiteSpace(clientCertificate))
                credentialType = HttpClientCredentialType.Certificate;

            // The binding's credential type comes from the same condition chain used below to fill
            // in the credentials, so the security mode and the supplied credentials agree.
            var serverEndpoint = this.GetEndpoint(endpoint, credentialType);
            var soapClient = CreateClient(serverEndpoint);
            // Leaving this block closes the client, or aborts it if closing fails, whether the
            // call succeeded or threw.
            using (new SoapClientScope(soapClient))
            {
                soapClient.InnerChannel.OperationTimeout = TimeSpan.FromMilliseconds(TimeoutMS.Get(context));

                if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrEmpty(password))
                {
                    var authType = soapClient.ClientCredentials.UserName;
                    authType.UserName = username;
                    authType.Password = password;
                }
                else if (UseWindowsCredentials)
                {
                    // Only the impersonation level is set; no explicit Windows credential is
                    // assigned.
                    soapClient.ClientCredentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
                }
                else if (!string.IsNullOrWhiteSpace(clientCertificate))
                {
                    SetClientCertificate(soapClient, clientCertificate, clientCertificatePassword);
                }

                var request = Request.Get(context);
                // The scope makes OperationContext.Current refer to this channel, so the message
                // property set below applies to the call made inside it.
                using (new OperationContextScope(soapClient.InnerChannel))
                {
                    var httpReqProp = new HttpRequestMessageProperty();
                    if (httpRequestHeaders != null)
                    {
                        foreach (var header in httpRequestHeaders)
                        {
                            // Setting through the indexer replaces any value already present for
                            // the same header name.
                            httpReqProp.Headers[header.Key] = header.Value;
                        }
                    }

                    // The property is attached even when no headers were given, in which case it
                    // carries an empty header collection.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = httpReqProp;

                    var response = await this.InvokeClientMethodAsync(soapClient, request);
                    // The response is captured here and only stored into the Response argument
                    // when EndExecute invokes this delegate with the context.
                    return (asyncContext) => Response.Set(asyncContext, response);
                }
            }
        }

        private Binding GetBinding(HttpClientCredentialType credentialType)
        {
            switch (this.ConnectionType)
            {
                case ConnectionType.HTTP:
                    // Plain HTTP uses TransportCredentialOnly for Basic or Windows, so credentials
                    // travel without transport encryption; Certificate or None gives security mode
                    // None.
                    return new BasicHttpBinding(credentialType == HttpClientCredentialType.Basic || credentialType == HttpClientCredentialType.Windows ? BasicHttpSecurityMode.TransportCredentialOnly : BasicHttpSecurityMode.None)
                    {
                        Security =
                        {
                            Transport =
                            {
                                ClientCredentialType = credentialType
                            }
                        }
                    };

                case ConnectionType.HTTPS:
                    // HTTPS always uses Transport security, with the client credential type set to
                    // whatever was chosen, including None.
                    return new BasicHttpsBinding(BasicHttpsSecurityMode.Transport)
                    {
                        Security =
                        {
                            Transport =
                            {
                                ClientCredentialType = credentialType
                            }
                        }
                    };

                default:
                    // Any other ConnectionType value gets a default BasicHttpBinding, and the
                    // chosen credential type is not applied to it.
                    return new BasicHttpBinding();
            }
        }

        private ServerEndpoint GetEndpoint(string endpoint, HttpClientCredentialType credentialType)
        {
            // The EndpointAddress constructor parses the endpoint string as a URI and throws if it
            // is not a valid absolute URI.
            return new ServerEndpoint
            {
                Binding = GetBinding(credentialType),
                Address = new EndpointAddress(endpoint)
            };
        }
    }
}
