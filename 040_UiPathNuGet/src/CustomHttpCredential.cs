using System;
using System.Net.Http;
using NuGet.Configuration;

namespace UiPath.NuGet
{
    /// <summary>
    /// Credentials of a package source whose requests go through a handler of the caller's (for
    /// example one that adds a bearer token): <see cref="HandlerFactory"/> wraps the inner handler.
    /// </summary>
    public class CustomHttpCredential : PackageSourceCredential
    {
        public CustomHttpCredential(Func<HttpMessageHandler, HttpMessageHandler> handlerFactory)
            : base(string.Empty, string.Empty, string.Empty, isPasswordClearText: true, validAuthenticationTypesText: null)
        {
            HandlerFactory = handlerFactory;
        }

        public Func<HttpMessageHandler, HttpMessageHandler> HandlerFactory { get; }
    }
}
