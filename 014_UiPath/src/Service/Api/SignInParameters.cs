/*
 * Sign-in request for a service URL with optional extra parameters and no request timeout.
 */
using System.Collections.Generic;
using System.Threading;
using UiPath.Ipc;

namespace UiPath.Service.Api
{
    public sealed class SignInParameters : Message
    {
        public string ServiceUrl { get; }
        public Dictionary<string, string> ExtraParameters { get; }

        /// <summary>
        /// A null ServiceUrl marks a re-sign-in; any non-null URL, even an empty one, does not.
        /// </summary>
        public bool IsReSignIn()
        {
            return ServiceUrl == null;
        }

        public SignInParameters(string serviceUrl, Dictionary<string, string> extraParameters = null)
        {
            ServiceUrl = serviceUrl;

            // ExtraParameters is never null after construction, so callers can enumerate it
            // without a check.
            ExtraParameters = extraParameters ?? new Dictionary<string, string>();

            // Allow the user to take an arbitrary amount of time
            RequestTimeout = Timeout.InfiniteTimeSpan;
        }
    }
}
