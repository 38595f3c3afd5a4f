
/*
 * Sends the folder user-assignment calls of the Orchestrator OData API: it assigns users, domain
 * users and directory users to folders, removes users from a folder, and reads all folder roles
 * held by a user. Every method takes the same path: build a relative URL with its query options,
 * add the optional api-version header, attach a JSON body or an Accept header, run both
 * PrepareRequest hooks, send through the shared _httpClient, run ProcessResponse, then either wrap
 * the one expected status code in a result or throw HttpOperationException. The methods share only
 * the class's _httpClient, _settings and its ConvertToString, PrepareRequest, ProcessResponse and
 * ReadObjectResponseAsync helpers, and none keeps state between calls. On success the
 * HttpResponseMessage is handed back open inside the result, so the caller is left to dispose it.
 */
namespace UiPath.Orchestrator.Web.ClientV3
{
    #pragma warning disable 1591

    public partial class FoldersClient : NSwagClientBase, IFoldersClient {

        /// <param name="api_version">Requested API version</param>
        /// <param name="assignUsersActionParameters">No parameter description available</param>
        /// <param name="select">Contains comma-separated properties that will be included in the returned object.</param>
        /// <param name="expand">Contains comma-separated entities that will be expanded along with the returned object.</param>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignUsersAsync(FolderAssignUsersRequest assignUsersActionParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default) {
            // The URL starts relative and ends in '?'. Each optional query option is appended as
            // name=value followed by '&', so before trimming the builder always ends in either '?'
            // or '&'.
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("odata/Folders/UiPath.Server.Configuration.OData.AssignUsers?");
            // A null select adds nothing, but an empty string is not null and still adds the
            // option with an empty value. Both the name and the value pass through
            // EscapeDataString, so the '$' of the option name is sent percent-encoded as well.
            if (select != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            if (expand != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            // Dropping the last character removes the trailing '&', or the '?' when no option was
            // given. For example, select "Id,Name" alone yields
            // "...AssignUsers?%24select=Id%2CName", and no options at all yields "...AssignUsers".
            urlBuilder_.Length--;

            // The shared client is borrowed, not owned. disposeClient_ is never set to true here,
            // so the outer finally block leaves _httpClient open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try {
                // The using block disposes the request on every exit path. If SendAsync throws or
                // the token is cancelled, that exception leaves the method unwrapped, not as
                // HttpOperationException.
                using (var request_ = new global::System.Net.Http.HttpRequestMessage()) {
                    // api-version travels as a request header, not as a query option, and is
                    // omitted when null. TryAddWithoutValidation stores the value without the
                    // header parser checking its format.
                    if (api_version != null) {
                        request_.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // A body is always sent. When the parameter object is null, JsonConvert writes
                    // the JSON literal null, which is still posted. Serialization uses the
                    // class-wide _settings, so any converter or naming rule set there applies to
                    // every call in this file.
                    var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(assignUsersActionParameters, _settings.Value));
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");

                    // The first hook receives the builder before it becomes a string, so anything
                    // the hook appends or replaces there ends up in the request URL.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path, which HttpClient resolves
                    // against its BaseAddress. It would equally accept an absolute URL if the
                    // first hook had written one into the builder.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // The second hook runs after RequestUri is set and sees the final URL string.
                    PrepareRequest(client_, request_, url_);

                    // ResponseHeadersRead makes the await return as soon as the headers arrive.
                    // The body is left unread on the connection until something reads it, which is
                    // why the response has to be disposed at some point.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = false;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary. A
                        // content header with the same key as a response header overwrites it.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse runs before the status check, so it sees failed
                        // responses as well as successful ones.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        // Only 204 counts as success. Any other code, including 200 or another
                        // 2xx, takes the error branch and throws.
                        if (status_ == 204)
                        {
                            // The result holds neither a body nor the request, only the response.
                            // That response is returned undisposed because disposeResponse_ stays
                            // false, so the caller owns it.
                            var result_ = new Microsoft.Rest.HttpOperationResponse();
                            result_.Response = response_;
                            return result_;
                        }
                        else
                        {
                            // The error body is read as text before anything is disposed, so the
                            // exception can still show what the server sent. A response with no
                            // content gives null text.
                            var responseText_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // For a 403 reply the message reads "Operation returned invalid status
                            // code '403'.", and the status text itself is not included.
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));

                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, responseText_);
                            // Request and response are disposed before throwing. The using block
                            // disposes the request a second time on the way out, and
                            // HttpRequestMessage.Dispose tolerates the repeat call.
                            request_.Dispose();
                            if (response_ != null)
                                response_.Dispose();
                            throw ex;
                        }
                    }
                    finally {
                        // disposeResponse_ is never set to true, so this block disposes nothing.
                        // The response is closed either in the error branch or by the caller.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally {
                if (disposeClient_) {
                    client_.Dispose();
                }
            }
        }

        /// <param name="api_version">Requested API version</param>
        /// <param name="assignDomainUserActionParameters">No parameter description available</param>
        /// <param name="select">Contains comma-separated properties that will be included in the returned object.</param>
        /// <param name="expand">Contains comma-separated entities that will be expanded along with the returned object.</param>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignDomainUserAsync(FolderAssignDomainUserRequest assignDomainUserActionParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default) {
            // Same pipeline as AssignUsersAsync, aimed at the AssignDomainUser action. Only the
            // path segment and the body type differ, and the local names carry suffixes.
            var urlBuilder_1 = new global::System.Text.StringBuilder();
            urlBuilder_1.Append("odata/Folders/UiPath.Server.Configuration.OData.AssignDomainUser?");
            if (select != null) {
                urlBuilder_1.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            if (expand != null) {
                urlBuilder_1.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            // Same trim rule: it removes the last '&' or, with no select or expand, the '?' after
            // the action name.
            urlBuilder_1.Length--;

            // As above, the shared client is used but never disposed, because disposeClient_0
            // stays false.
            var client_0 = _httpClient;
            var disposeClient_0 = false;
            try {
                using (var request_0 = new global::System.Net.Http.HttpRequestMessage()) {
                    if (api_version != null) {
                        request_0.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // A null FolderAssignDomainUserRequest is still posted, as the JSON text null,
                    // with the content type set to application/json.
                    var content_0 = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(assignDomainUserActionParameters, _settings.Value));
                    content_0.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_0.Content = content_0;
                    request_0.Method = new System.Net.Http.HttpMethod("POST");

                    // The builder hook comes first, so its changes to the URL are captured by the
                    // ToString call just after it.
                    PrepareRequest(client_0, request_0, urlBuilder_1);

                    var url_1 = urlBuilder_1.ToString();
                    request_0.RequestUri = new System.Uri(url_1, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_0, request_0, url_1);

                    // The token reaches only the send here. Once the headers are back, the
                    // error-body read below does not observe it.
                    var response_0 = await client_0.SendAsync(request_0, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_0 = false;
                    try
                    {
                        var headers_0 = global::System.Linq.Enumerable.ToDictionary(response_0.Headers, h_0 => h_0.Key, h_0 => h_0.Value);
                        if (response_0.Content != null && response_0.Content.Headers != null) {
                            foreach (var item_0 in response_0.Content.Headers)
                                headers_0[item_0.Key] = item_0.Value;
                        }

                        // ProcessResponse sees the response before its status code decides success
                        // or failure.
                        ProcessResponse(client_0, response_0);

                        var status_0 = (int)response_0.StatusCode;
                        // Success again means exactly 204. A 200 from this action would throw
                        // HttpOperationException.
                        if (status_0 == 204)
                        {
                            var result_0 = new Microsoft.Rest.HttpOperationResponse();
                            result_0.Response = response_0;
                            return result_0;
                        }
                        else
                        {
                            // The server's error text is captured before disposal so that it can
                            // travel with the exception.
                            var responseText_0 = response_0.Content == null ? null : await response_0.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_0));

                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_0, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_0, responseText_0);
                            // Both messages are disposed before throwing, so callers can inspect
                            // the exception only through its wrappers.
                            request_0.Dispose();
                            if (response_0 != null)
                                response_0.Dispose();
                            throw ex;
                        }
                    }
                    finally {
                        // This finally block never disposes, because disposeResponse_0 is never
                        // set; a successful response stays open for the caller.
                        if (disposeResponse_0)
                            response_0.Dispose();
                    }
                }
            }
            finally {
                if (disposeClient_0) {
                    client_0.Dispose();
                }
            }
        }

        /// <param name="api_version">Requested API version</param>
        /// <param name="assignDomainUserActionParameters">No parameter description available</param>
        /// <param name="select">Contains comma-separated properties that will be included in the returned object.</param>
        /// <param name="expand">Contains comma-separated entities that will be expanded along with the returned object.</param>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignDirectoryUserAsync(FolderAssignDomainUserRequest assignDomainUserActionParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default) {
            // Takes the same FolderAssignDomainUserRequest body type as AssignDomainUserAsync, but
            // posts it to the AssignDirectoryUser action.
            var urlBuilder_2 = new global::System.Text.StringBuilder();
            urlBuilder_2.Append("odata/Folders/UiPath.Server.Configuration.OData.AssignDirectoryUser?");
            if (select != null) {
                urlBuilder_2.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            if (expand != null) {
                urlBuilder_2.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            // Removes the trailing '&', or the '?' when neither select nor expand was supplied.
            urlBuilder_2.Length--;

            var client_2 = _httpClient;
            var disposeClient_2 = false;
            try {
                using (var request_2 = new global::System.Net.Http.HttpRequestMessage()) {
                    if (api_version != null) {
                        request_2.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // The directory-user request is serialized with the shared settings, and a
                    // null argument becomes the JSON literal null.
                    var content_1 = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(assignDomainUserActionParameters, _settings.Value));
                    content_1.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_2.Content = content_1;
                    request_2.Method = new System.Net.Http.HttpMethod("POST");

                    // As in the other methods, the first hook can still change the URL, while the
                    // second only sees it.
                    PrepareRequest(client_2, request_2, urlBuilder_2);

                    var url_2 = urlBuilder_2.ToString();
                    request_2.RequestUri = new System.Uri(url_2, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_2, request_2, url_2);

                    var response_1 = await client_2.SendAsync(request_2, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_1 = false;
                    try
                    {
                        var headers_1 = global::System.Linq.Enumerable.ToDictionary(response_1.Headers, h_1 => h_1.Key, h_1 => h_1.Value);
                        if (response_1.Content != null && response_1.Content.Headers != null) {
                            foreach (var item_1 in response_1.Content.Headers)
                                headers_1[item_1.Key] = item_1.Value;
                        }

                        ProcessResponse(client_2, response_1);

                        var status_1 = (int)response_1.StatusCode;
                        // Unlike the other POST actions in this file, success here is 200, not
                        // 204, so a 204 from this endpoint throws. A 200 body is not parsed, and
                        // the result carries only the open response.
                        if (status_1 == 200)
                        {
                            var result_1 = new Microsoft.Rest.HttpOperationResponse();
                            result_1.Response = response_1;
                            return result_1;
                        }
                        else
                        {
                            // On a failure status the body is read as text, or null if there is no
                            // content, and attached to the exception.
                            var responseText_1 = response_1.Content == null ? null : await response_1.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_1));

                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_2, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_1, responseText_1);
                            // The request and response are released before the exception leaves
                            // the method.
                            request_2.Dispose();
                            if (response_1 != null)
                                response_1.Dispose();
                            throw ex;
                        }
                    }
                    finally {
                        // disposeResponse_1 stays false, so a successful response is never closed
                        // here.
                        if (disposeResponse_1)
                            response_1.Dispose();
                    }
                }
            }
            finally {
                if (disposeClient_2) {
                    client_2.Dispose();
                }
            }
        }

        /// <param name="api_version">Requested API version</param>
        /// <param name="removeUserFromFolderParameters">No parameter description available</param>
        /// <param name="select">Contains comma-separated properties that will be included in the returned object.</param>
        /// <param name="expand">Contains comma-separated entities that will be expanded along with the returned object.</param>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> RemoveUserFromFolderAsync(long key, RemoveUserFromFolderRequest removeUserFromFolderParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default) {
            // The folder key is part of the path in OData key syntax, and the placeholder is
            // filled in before any query option is appended.
            var urlBuilder_3 = new global::System.Text.StringBuilder();
            urlBuilder_3.Append("odata/Folders({key})/UiPath.Server.Configuration.OData.RemoveUserFromFolder?");
            // Replace swaps the literal placeholder for the escaped key formatted with the
            // invariant culture, so key 42 gives
            // "odata/Folders(42)/UiPath.Server.Configuration.OData.RemoveUserFromFolder?". The key
            // is not range-checked, and zero or negative values are sent as written.
            urlBuilder_3.Replace("{key}", System.Uri.EscapeDataString(ConvertToString(key, System.Globalization.CultureInfo.InvariantCulture)));
            if (select != null) {
                urlBuilder_3.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            if (expand != null) {
                urlBuilder_3.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            // Removes the final '&', or the '?' that directly follows the action name when no
            // option was given.
            urlBuilder_3.Length--;

            var client_3 = _httpClient;
            var disposeClient_3 = false;
            try {
                using (var request_3 = new global::System.Net.Http.HttpRequestMessage()) {
                    if (api_version != null) {
                        request_3.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // The body names the user to remove and is serialized with the shared
                    // settings. A null argument still posts the JSON literal null.
                    var content_2 = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(removeUserFromFolderParameters, _settings.Value));
                    content_2.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_3.Content = content_2;
                    request_3.Method = new System.Net.Http.HttpMethod("POST");

                    PrepareRequest(client_3, request_3, urlBuilder_3);

                    var url_3 = urlBuilder_3.ToString();
                    request_3.RequestUri = new System.Uri(url_3, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_3, request_3, url_3);

                    // The key is in the URL and the user details are in the body, so both must
                    // match on the server for the call to succeed.
                    var response_2 = await client_3.SendAsync(request_3, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_2 = false;
                    try
                    {
                        var headers_2 = global::System.Linq.Enumerable.ToDictionary(response_2.Headers, h_2 => h_2.Key, h_2 => h_2.Value);
                        if (response_2.Content != null && response_2.Content.Headers != null) {
                            foreach (var item_2 in response_2.Content.Headers)
                                headers_2[item_2.Key] = item_2.Value;
                        }

                        ProcessResponse(client_3, response_2);

                        var status_2 = (int)response_2.StatusCode;
                        // Only 204 is success, and every other status code throws.
                        if (status_2 == 204)
                        {
                            var result_2 = new Microsoft.Rest.HttpOperationResponse();
                            result_2.Response = response_2;
                            return result_2;
                        }
                        else
                        {
                            // The error body is read before disposal so that the server's
                            // explanation reaches the caller through the exception.
                            var responseText_2 = response_2.Content == null ? null : await response_2.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_2));

                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_3, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_2, responseText_2);
                            request_3.Dispose();
                            if (response_2 != null)
                                response_2.Dispose();
                            throw ex;
                        }
                    }
                    finally {
                        // Never disposes, because disposeResponse_2 is never set; a successful
                        // response stays with the caller.
                        if (disposeResponse_2)
                            response_2.Dispose();
                    }
                }
            }
            finally {
                if (disposeClient_3) {
                    client_3.Dispose();
                }
            }
        }

        /// <param name="api_version">Requested API version</param>
        /// <param name="removeUserByKeyFromFolderRequest">No parameter description available</param>
        /// <param name="select">Contains comma-separated properties that will be included in the returned object.</param>
        /// <param name="expand">Contains comma-separated entities that will be expanded along with the returned object.</param>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> RemoveUserFromFolderByKeyAsync(long key, RemoveUserByKeyFromFolderRequest removeUserByKeyFromFolderRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default) {
            // Same shape as RemoveUserFromFolderAsync, but it targets the
            // RemoveUserFromFolderByKey action and posts a RemoveUserByKeyFromFolderRequest.
            var urlBuilder_4 = new global::System.Text.StringBuilder();
            urlBuilder_4.Append("odata/Folders({key})/UiPath.Server.Configuration.OData.RemoveUserFromFolderByKey?");
            // The folder key is substituted into the path before the query options are added, so
            // the '?' stays at the end of the path.
            urlBuilder_4.Replace("{key}", System.Uri.EscapeDataString(ConvertToString(key, System.Globalization.CultureInfo.InvariantCulture)));
            if (select != null) {
                urlBuilder_4.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            if (expand != null) {
                urlBuilder_4.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            // Trimming removes the trailing '&', or the '?' when select and expand are both null.
            urlBuilder_4.Length--;

            var client_4 = _httpClient;
            var disposeClient_4 = false;
            try {
                using (var request_4 = new global::System.Net.Http.HttpRequestMessage()) {
                    if (api_version != null) {
                        request_4.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // The request body is serialized with _settings and posted as
                    // application/json, and a null argument becomes null.
                    var content_3 = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(removeUserByKeyFromFolderRequest, _settings.Value));
                    content_3.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_4.Content = content_3;
                    request_4.Method = new System.Net.Http.HttpMethod("POST");

                    PrepareRequest(client_4, request_4, urlBuilder_4);

                    var url_4 = urlBuilder_4.ToString();
                    request_4.RequestUri = new System.Uri(url_4, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_4, request_4, url_4);

                    // The await resumes once the headers arrive, and the response body is left
                    // unread unless an error occurs.
                    var response_3 = await client_4.SendAsync(request_4, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_3 = false;
                    try
                    {
                        var headers_3 = global::System.Linq.Enumerable.ToDictionary(response_3.Headers, h_3 => h_3.Key, h_3 => h_3.Value);
                        if (response_3.Content != null && response_3.Content.Headers != null) {
                            foreach (var item_3 in response_3.Content.Headers)
                                headers_3[item_3.Key] = item_3.Value;
                        }

                        ProcessResponse(client_4, response_3);

                        var status_3 = (int)response_3.StatusCode;
                        // Success is 204 only, as with the other assign and remove actions apart
                        // from AssignDirectoryUser.
                        if (status_3 == 204)
                        {
                            var result_3 = new Microsoft.Rest.HttpOperationResponse();
                            result_3.Response = response_3;
                            return result_3;
                        }
                        else
                        {
                            // Any other status code builds an exception that carries the error
                            // text.
                            var responseText_3 = response_3.Content == null ? null : await response_3.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_3));

                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_4, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_3, responseText_3);
                            request_4.Dispose();
                            if (response_3 != null)
                                response_3.Dispose();
                            throw ex;
                        }
                    }
                    finally {
                        // Never disposes on success, so the caller must dispose the returned
                        // response.
                        if (disposeResponse_3)
                            response_3.Dispose();
                    }
                }
            }
            finally {
                if (disposeClient_4) {
                    client_4.Dispose();
                }
            }
        }

        /// <param name="api_version">Requested API version</param>
        /// <param name="select">Contains comma-separated properties that will be included in the returned object.</param>
        /// <param name="expand">Contains comma-separated entities that will be expanded along with the returned object.</param>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserRoleAssignmentsDto>> GetAllRolesForUserAsync(string username, int skip, int take, DirectoryObjectType? type = null, string searchText = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default) {
            // A read-only GET. The required arguments go into the OData function call in the path,
            // and the optional filters go into the query string.
            var urlBuilder_5 = new global::System.Text.StringBuilder();
            // username sits inside single quotes while skip and take are bare numbers, the OData
            // literal forms for a string and for integers.
            urlBuilder_5.Append("odata/Folders/UiPath.Server.Configuration.OData.GetAllRolesForUser(username='{username}',skip={skip},take={take})?");
            // The username is escaped before substitution, so reserved characters such as '/' or
            // '?' cannot split the path.
            urlBuilder_5.Replace("{username}", System.Uri.EscapeDataString(ConvertToString(username, System.Globalization.CultureInfo.InvariantCulture)));
            // Example: username "user1", skip 20 and take 10 become
            // "...GetAllRolesForUser(username='user1',skip=20,take=10)?" before any query option
            // is added. The values are not range-checked, so negatives are sent as written.
            urlBuilder_5.Replace("{skip}", System.Uri.EscapeDataString(ConvertToString(skip, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_5.Replace("{take}", System.Uri.EscapeDataString(ConvertToString(take, System.Globalization.CultureInfo.InvariantCulture)));
            // type is appended only when it has a value, and its text form comes from
            // ConvertToString.
            if (type != null) {
                urlBuilder_5.Append(System.Uri.EscapeDataString("type")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(type, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            // searchText is added only when it is not null, so an empty string still sends
            // "searchText=".
            if (searchText != null) {
                urlBuilder_5.Append(System.Uri.EscapeDataString("searchText")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(searchText, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            if (select != null) {
                urlBuilder_5.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            if (expand != null) {
                urlBuilder_5.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }

            // With no optional argument, this removes the '?' right after the closing parenthesis
            // of the function call.
            urlBuilder_5.Length--;

            var client_5 = _httpClient;
            var disposeClient_5 = false;
            try {
                using (var request_5 = new global::System.Net.Http.HttpRequestMessage()) {
                    if (api_version != null) {
                        request_5.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // No body is sent. The Accept header asks for JSON, which
                    // ReadObjectResponseAsync later deserializes.
                    request_5.Method = new System.Net.Http.HttpMethod("GET");
                    request_5.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    PrepareRequest(client_5, request_5, urlBuilder_5);

                    var url_5 = urlBuilder_5.ToString();
                    request_5.RequestUri = new System.Uri(url_5, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_5, request_5, url_5);

                    // Sending with ResponseHeadersRead means the JSON body is read only
                    // afterwards, by the deserialization step.
                    var response_4 = await client_5.SendAsync(request_5, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_4 = false;
                    try
                    {
                        var headers_4 = global::System.Linq.Enumerable.ToDictionary(response_4.Headers, h_4 => h_4.Key, h_4 => h_4.Value);
                        if (response_4.Content != null && response_4.Content.Headers != null) {
                            foreach (var item_4 in response_4.Content.Headers)
                                headers_4[item_4.Key] = item_4.Value;
                        }

                        // ProcessResponse runs before the 200 check, as in the POST methods.
                        ProcessResponse(client_5, response_4);

                        var status_4 = (int)response_4.StatusCode;
                        // Only 200 is success, and every other status code goes to the generic
                        // error branch.
                        if (status_4 == 200)
                        {
                            // The merged header dictionary and the token are passed along, and the
                            // response body is read and deserialized into UserRoleAssignmentsDto
                            // here.
                            var objectResponse_1 = await ReadObjectResponseAsync<UserRoleAssignmentsDto>(response_4, headers_4, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body yields no object counts as an error. This exception
                            // carries null response text instead of the body.
                            if (objectResponse_1.Object == null)
                            {
                                var ex = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_4));

                                ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_5, null);
                                ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_4, null);
                                request_5.Dispose();
                                response_4.Dispose();
                                throw ex;
                            }
                            else
                            {
                                // Unlike the POST methods, this result also carries the request
                                // and the deserialized body, and the response again stays
                                // undisposed for the caller.
                                var result_4 = new Microsoft.Rest.HttpOperationResponse<UserRoleAssignmentsDto>();
                                result_4.Request = request_5;
                                result_4.Response = response_4;
                                result_4.Body = objectResponse_1.Object;
                                return result_4;
                            }
                        }
                        else
                        {
                            // On a non-200 status the raw body is read as text, or null when there
                            // is no content, for the exception.
                            var responseText_5 = response_4.Content == null ? null : await response_4.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_4));

                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_5, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_4, responseText_5);
                            // Both messages are disposed before throwing, so only the wrappers
                            // keep what the caller can inspect.
                            request_5.Dispose();
                            if (response_4 != null)
                                response_4.Dispose();
                            throw ex;
                        }
                    }
                    finally {
                        // disposeResponse_4 is never set, so nothing is disposed here; on success
                        // the caller owns the response.
                        if (disposeResponse_4)
                            response_4.Dispose();
                    }
                }
            }
            finally {
                // The shared _httpClient is never disposed, because disposeClient_5 stays false.
                if (disposeClient_5) {
                    client_5.Dispose();
                }
            }
        }
    }

    #pragma warning restore 1591
}
