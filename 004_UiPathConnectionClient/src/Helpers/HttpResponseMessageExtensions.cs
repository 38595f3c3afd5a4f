/*
 * Turns a non-success HTTP response into a ConnectionHttpException, using the service's JSON error
 * body for the code and message when present. If the body fails to read or parse, the failure is
 * logged as a warning and ignored, leaving the reason phrase and an empty code.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using UiPath.ConnectionClient.Contracts;

namespace UiPath.ConnectionClient.Helpers;

internal static class HttpResponseMessageExtensions
{
    public static async Task EnsureConnectionStatusCodeAsync(this HttpResponseMessage response, CancellationToken ct)
    {
        if (response.IsSuccessStatusCode)
            return;

        var throwReason = response.ReasonPhrase;
        var serverErrorCode = string.Empty;
        try
        {
            var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!string.IsNullOrEmpty(body))
            {
                var errorResult = JsonConvert.DeserializeObject<ConnectionErrorResult>(body);
                if (errorResult is not null)
                {
                    serverErrorCode = errorResult.Code;
                    if (!string.IsNullOrEmpty(errorResult.Message))
                        throwReason = errorResult.Message;
                }
            }
        }
        catch (Exception ex)
        {
            Trace.TraceWarning($"{nameof(EnsureConnectionStatusCodeAsync)}: {ex}");
        }

        throw new ConnectionHttpException(response.StatusCode, throwReason, serverErrorCode);
    }
}
