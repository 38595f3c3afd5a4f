/*
 * Exception carrying the HTTP status of a failed cloud call; the reason text becomes its message.
 */
using System.Net;

namespace UiPath.Studio.OnlineServices.Models
{
    [Serializable]
    public class CloudHttpException : Exception
    {
        public CloudHttpException(HttpStatusCode statusCode, string reason) : base(reason)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// True for 401, 403, 500 and 404 alike.
        /// </summary>
        public bool IsNotFound => StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden or HttpStatusCode.InternalServerError or HttpStatusCode.NotFound;
    }
}
