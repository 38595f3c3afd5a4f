namespace UiPath.WebClient.Activities.Generator.Swagger
{
    // Also a source template: the activities generator (ActivitiesGeneratorService) embeds this file
    // and compiles it into each generated assembly, so its usings stay inside the namespace.
    using System;
    using System.Activities;
    using System.ComponentModel;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using UiPath.WebClient.Activities.Generator.Code;

    /// <summary>
    /// An activity that calls one method of a generated Swagger client and writes what it returns
    /// to <see cref="Response"/>.
    /// </summary>
    public abstract class BaseSwaggerActivity<TRequest, TResponse, TClient> : AsyncTaskCodeActivity
        where TRequest : IRequest, new()
    {
        private readonly string _endpoint;

        protected BaseSwaggerActivity(string endpoint)
        {
            _endpoint = endpoint;
        }

        [Category("Client")]
        [Description("The address of the service; the one of the document when empty.")]
        public InArgument<string> EndPoint { get; set; }

        [Category("Input")]
        [Browsable(false)]
        public TRequest Request { get; set; } = new TRequest();

        [Category("Output")]
        public OutArgument<TResponse> Response { get; set; }

        internal abstract TClient CreateSwaggerClient(string baseUrl, HttpClient httpClient);

        internal abstract Task<TResponse> InvokeClientMethodAsync(TClient client, TRequest request, AsyncCodeActivityContext context, CancellationToken ct);

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            Request?.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
            var baseUrl = EndPoint?.Get(context);
            using var httpClient = new HttpClient();
            var client = CreateSwaggerClient(string.IsNullOrEmpty(baseUrl) ? _endpoint : baseUrl, httpClient);
            var response = await InvokeClientMethodAsync(client, Request, context, cancellationToken);
            return ctx => Response?.Set(ctx, response);
        }
    }

    /// <summary>
    /// An activity that calls a method of a generated Swagger client that returns nothing.
    /// </summary>
    public abstract class BaseSwaggerActivity<TRequest, TClient> : AsyncTaskCodeActivity
        where TRequest : IRequest, new()
    {
        private readonly string _endpoint;

        protected BaseSwaggerActivity(string endpoint)
        {
            _endpoint = endpoint;
        }

        [Category("Client")]
        [Description("The address of the service; the one of the document when empty.")]
        public InArgument<string> EndPoint { get; set; }

        [Category("Input")]
        [Browsable(false)]
        public TRequest Request { get; set; } = new TRequest();

        internal abstract TClient CreateSwaggerClient(string baseUrl, HttpClient httpClient);

        internal abstract Task InvokeClientMethodAsync(TClient client, TRequest request, AsyncCodeActivityContext context, CancellationToken ct);

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            Request?.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
            var baseUrl = EndPoint?.Get(context);
            using var httpClient = new HttpClient();
            var client = CreateSwaggerClient(string.IsNullOrEmpty(baseUrl) ? _endpoint : baseUrl, httpClient);
            await InvokeClientMethodAsync(client, Request, context, cancellationToken);
            return null;
        }
    }
}
