namespace UiPath.Orchestrator.Web.ClientV3
{
    using Microsoft.Rest;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Logs operations
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ILogsClient
    {
        /// <param name='message'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        [System.Obsolete]
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PostAsync(object message, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Submit Log
        /// </summary>
        /// <param name='logEntries'>
        /// An enumerable with log entries to submit
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SubmitLogsAsync(System.Collections.Generic.IEnumerable<string> logEntries = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Submit diagnostics logs for forwarding
        /// </summary>
        /// <param name='logEntries'>
        /// An enumerable with log entries to submit
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ForwardLogsAsync(System.Collections.Generic.IEnumerable<string> logEntries = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
