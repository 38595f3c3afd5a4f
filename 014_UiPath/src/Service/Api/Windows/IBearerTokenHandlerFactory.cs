/*
 * Builds a bearer-token HTTP message handler layered over a given inner handler.
 */
using System.Net.Http;

namespace UiPath.Service.Api.Windows
{
    public interface IBearerTokenHandlerFactory
    {
        HttpMessageHandler CreateBearerTokenHandler(HttpMessageHandler inner);
    }
}
