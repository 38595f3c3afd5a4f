/*
 * Contract for request types that take part in a code activity's metadata caching.
 */
using System.Activities;

namespace UiPath.WebClient.Activities.Generator.Swagger
{
    public interface IRequest
    {
        void CacheMetadata(CodeActivityMetadata metadata);
    }
}
