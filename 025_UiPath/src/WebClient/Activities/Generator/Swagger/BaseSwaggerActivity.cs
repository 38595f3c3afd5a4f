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
    /// What both Swagger activities share: the service address, the request, and the client made for them.
    /// </summary>
    public abstract class SwaggerActivityBase<TRequest, TClient> : AsyncTaskCodeActivity
        where TRequest : IRequest, new()
    {
        private readonly string _endpoint;

        protected SwaggerActivityBase(string endpoint)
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

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            Request?.CacheMetadata(metadata);
        }

        /// <summary>The client on the address set in <see cref="EndPoint"/>, or the document's when empty.</summary>
        protected TClient CreateClient(AsyncCodeActivityContext context, HttpClient httpClient)
        {
            var baseUrl = EndPoint?.Get(context);
            return CreateSwaggerClient(string.IsNullOrEmpty(baseUrl) ? _endpoint : baseUrl, httpClient);
        }
    }

    /// <summary>
    /// An activity that calls one method of a generated Swagger client and writes what it returns
    /// to <see cref="Response"/>.
    /// </summary>
    public abstract class BaseSwaggerActivity<TRequest, TResponse, TClient> : SwaggerActivityBase<TRequest, TClient>
        where TRequest : IRequest, new()
    {
        protected BaseSwaggerActivity(string endpoint) : base(endpoint)
        {
        }

        [Category("Output")]
        public OutArgument<TResponse> Response { get; set; }

        internal abstract Task<TResponse> InvokeClientMethodAsync(TClient client, TRequest request, AsyncCodeActivityContext context, CancellationToken ct);

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
            using var httpClient = new HttpClient();
            var response = await InvokeClientMethodAsync(CreateClient(context, httpClient), Request, context, cancellationToken);
            return ctx => Response?.Set(ctx, response);
        }
    }

    /// <summary>
    /// An activity that calls a method of a generated Swagger client that returns nothing.
    /// </summary>
    public abstract class BaseSwaggerActivity<TRequest, TClient> : SwaggerActivityBase<TRequest, TClient>
        where TRequest : IRequest, new()
    {
        protected BaseSwaggerActivity(string endpoint) : base(endpoint)
        {
        }

        internal abstract Task InvokeClientMethodAsync(TClient client, TRequest request, AsyncCodeActivityContext context, CancellationToken ct);

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
            using var httpClient = new HttpClient();
            await InvokeClientMethodAsync(CreateClient(context, httpClient), Request, context, cancellationToken);
            return null;
        }
    }
}
