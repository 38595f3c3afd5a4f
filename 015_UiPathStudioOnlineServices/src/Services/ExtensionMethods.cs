/*
 * Adds a path segment to a UriBuilder with exactly one separating slash.
 */
using System;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;

namespace UiPath.Studio.OnlineServices.Services
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Mutates and returns the same builder, so calls can be chained. For example, "/api" with
        /// "/users" gives "/api/users".
        /// </summary>
        public static UriBuilder AppendToPath(this UriBuilder uriBuilder, string segment)
        {
            if (segment == null)
            {
                // A null segment leaves the path unchanged.
                return uriBuilder;
            }

            if (!uriBuilder.Path.EndsWith("/"))
            {
                uriBuilder.Path += "/";
            }

            uriBuilder.Path += segment.TrimStart('/');
            return uriBuilder;
        }
    }
}
