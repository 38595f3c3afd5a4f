/*
 * Wraps four read-only OData function endpoints under odata/Folders in typed async calls. Each
 * call returns the parsed JSON body together with its request and response in a Microsoft.Rest
 * HttpOperationResponse. Every method takes the same path: it builds a GET request, fills the
 * function's path arguments into a URL template, and appends any non-null OData query options. It
 * then passes the request through both PrepareRequest overloads, sends it on the HttpClient held
 * in _httpClient, and calls ProcessResponse before checking the status. Only status 200 with a
 * non-null parsed body gives a result; any other outcome throws an HttpOperationException carrying
 * wrappers of the request and response.
 */
namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    public partial class FoldersClient : NSwagClientBase, IFoldersClient
    {
        /// <summary>
        ///  Get Folder By Key
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<FolderDto>> GetByKeyAsync(System.Guid identifier, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default)
        {
            // The client comes from the _httpClient field instead of being created per call.
            // disposeClient_ stays false on every path in this method, so the outer finally leaves
            // that client open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request message belongs to this using block. The error paths below also
                // dispose it explicitly just before throwing.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The API version travels as an api-version request header, not as a query
                    // option. TryAddWithoutValidation skips header-value parsing, and a null
                    // api_version sends no header at all.
                    if (api_version != null)
                    {
                        request_.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Asks for JSON, which ReadObjectResponseAsync later turns into a FolderDto.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var urlBuilder_ = new System.Text.StringBuilder();
                    // The template ends with '?' so query options can be appended straight after
                    // it. The {identifier} placeholder is replaced on the next line.
                    urlBuilder_.Append("odata/Folders/UiPath.Server.Configuration.OData.GetByKey(identifier={identifier})?");
                    // The GUID is converted with the invariant culture and escaped as URI data
                    // before it is substituted into the function-call text.
                    urlBuilder_.Replace("{identifier}", System.Uri.EscapeDataString(ConvertToString(identifier, System.Globalization.CultureInfo.InvariantCulture)));
                    // Each OData query option is added only when its argument is non-null, as
                    // name=value followed by '&'. Both name and value pass through
                    // Uri.EscapeDataString, so spaces, quotes or ampersands inside a filter or
                    // select expression cannot split the query string.
                    if (select != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (expand != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (filter != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$filter")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(filter, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (orderby != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$orderby")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(orderby, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // top and skip are nullable ints converted with the invariant culture, so the
                    // digits sent do not depend on the current thread's culture.
                    if (top != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$top")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(top, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (skip != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$skip")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(skip, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // A null count leaves $count out of the URL entirely, while false sends it
                    // explicitly.
                    if (count != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$count")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(count, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // Drops the last character, which is either the '&' after the final option or,
                    // when no option was given, the '?' ending the template. Example: with only
                    // top = 5 the builder ends in ...)?<escaped $top>=5& and loses the '&'. With
                    // no options it ends in ...)? and loses the '?'.
                    urlBuilder_.Length--;

                    // This PrepareRequest overload receives the still-mutable StringBuilder, so a
                    // hook can change the URL before it is turned into a string.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative odata/... path. With a relative Uri,
                    // HttpClient resolves it against its BaseAddress when sending.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // This second overload sees the final URL string after RequestUri has been
                    // set.
                    PrepareRequest(client_, request_, url_);

                    // ResponseHeadersRead makes SendAsync complete once headers arrive, leaving
                    // the body on the stream for the reads below. ConfigureAwait(false) avoids
                    // resuming on a captured synchronization context.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = false;
                    try
                    {
                        // Builds the header lookup passed to the deserializer. General response
                        // headers go in first, then content headers such as Content-Type are
                        // written over them, so a name present in both keeps the content header's
                        // values.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse runs before the status check, so it sees every response,
                        // including those that end in an exception.
                        ProcessResponse(client_, response_);

                        // Success means exactly 200. Any other code, including other 2xx codes
                        // such as 204, takes the error branch.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // Deserializes the body stream as FolderDto, with access to the
                            // collected headers.
                            var objectResponse_ = await ReadObjectResponseAsync<FolderDto>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body deserializes to null is treated as an error rather
                            // than returned with a null Body.
                            if (objectResponse_.Object == null)
                            {
                                // The wrappers are built from the messages before those messages
                                // are disposed two lines later. The response wrapper gets no body
                                // text on this path.
                                var ex = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_));
                                ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                                ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, null);
                                request_.Dispose();
                                response_.Dispose();
                                throw ex;
                            }
                            // On success the caller gets request, response and parsed body
                            // together. Because disposeResponse_ is still false, the finally below
                            // does not dispose the returned response.
                            return new Microsoft.Rest.HttpOperationResponse<FolderDto>()
                            {
                                Request = request_,
                                Response = response_,
                                Body = objectResponse_.Object,
                            };
                        }
                        else
                        {
                            // For a non-200 status the body is read as text so the exception can
                            // carry it. When Content is null the text stays null.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The message holds only the numeric status, e.g. a 404 gives
                            // Operation returned invalid status code '404'. The body text is on
                            // ex.Response.
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, responseText_);
                            // Both messages are released here because the throw skips the success
                            // hand-off and disposeResponse_ is false.
                            request_.Dispose();
                            response_.Dispose();
                            throw ex;
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is false on every path, so this does not dispose. The
                        // success path hands the response to the caller and the error paths
                        // dispose it themselves.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The HttpClient stays alive because disposeClient_ is false.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        ///  Get Folders Page By Expandedparentids And Skip And Take
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExtendedFolderDto>> GetFoldersPageByExpandedparentidsAndSkipAndTakeAsync(int skip, int take, System.Collections.Generic.IEnumerable<long> expandedParentIds, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default)
        {
            // Same pipeline as GetByKeyAsync, but skip and take here are required arguments of the
            // GetFoldersPage function call. This method offers no $top or $skip query options.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                    {
                        request_.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var urlBuilder_ = new System.Text.StringBuilder();
                    // The parent ids sit inside square brackets in the function call. All three
                    // placeholders are filled before any query option is appended.
                    urlBuilder_.Append("odata/Folders/UiPath.Server.Configuration.OData.GetFoldersPage(expandedParentIds=[{expandedParentIds}],skip={skip},take={take})?");
                    // skip and take are converted with the invariant culture and escaped. No range
                    // check happens here, so values such as a negative skip are sent as given.
                    urlBuilder_.Replace("{skip}", System.Uri.EscapeDataString(ConvertToString(skip, System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Replace("{take}", System.Uri.EscapeDataString(ConvertToString(take, System.Globalization.CultureInfo.InvariantCulture)));
                    // Joins the ids with commas and escapes the whole list at once, so the commas
                    // become %2C inside the brackets. Example: ids 3 and 7 give
                    // expandedParentIds=[3%2C7], and an empty sequence gives expandedParentIds=[].
                    // A null sequence makes Enumerable.Select throw ArgumentNullException before
                    // anything is sent.
                    urlBuilder_.Replace("{expandedParentIds}", System.Uri.EscapeDataString(string.Join(",", System.Linq.Enumerable.Select(expandedParentIds, x_ => ConvertToString(x_, System.Globalization.CultureInfo.InvariantCulture)))));
                    // The optional options follow the same rule as in GetByKeyAsync: added only
                    // when non-null, escaped, and written as name=value&.
                    if (select != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (expand != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (filter != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$filter")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(filter, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (orderby != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$orderby")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(orderby, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (count != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$count")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(count, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // Removes the trailing '&', or the '?' after the function call when no option
                    // was added.
                    urlBuilder_.Length--;

                    // Hook on the mutable builder, before the URL string is fixed.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // The relative path is resolved against the client's BaseAddress when sent.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Hook on the final URL string.
                    PrepareRequest(client_, request_, url_);

                    // Completes once headers arrive; the body is read after the status check.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = false;
                    try
                    {
                        // Response headers first, then content headers written over any shared
                        // names.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Runs for every response, before success or failure is decided.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        // Only 200 is success here as well.
                        if (status_ == 200)
                        {
                            // Parses the page body as ODataValueOfIEnumerableOfExtendedFolderDto
                            // from the unread stream.
                            var objectResponse_ = await ReadObjectResponseAsync<ODataValueOfIEnumerableOfExtendedFolderDto>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A body that parses to null throws instead of returning an empty
                            // Body.
                            if (objectResponse_.Object == null)
                            {
                                var ex = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_));
                                ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                                ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, null);
                                request_.Dispose();
                                response_.Dispose();
                                throw ex;
                            }
                            // Caller owns the returned response; nothing below disposes it.
                            return new Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExtendedFolderDto>()
                            {
                                Request = request_,
                                Response = response_,
                                Body = objectResponse_.Object,
                            };
                        }
                        else
                        {
                            // Error body text is kept for the exception when Content exists.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, responseText_);
                            request_.Dispose();
                            response_.Dispose();
                            throw ex;
                        }
                    }
                    finally
                    {
                        // Not triggered, since disposeResponse_ is never set to true.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The HttpClient is left open.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        ///  Get Users For Folder
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfUserRolesDto>> GetUsersForFolderAsync(long key, bool includeInherited, bool? includeAlertsEnabled = null, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default)
        {
            // Same pipeline as the other methods. key and includeInherited are required arguments
            // inside the GetUsersForFolder call, while includeAlertsEnabled is an ordinary query
            // parameter without a $ prefix.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                    {
                        request_.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var urlBuilder_ = new System.Text.StringBuilder();
                    urlBuilder_.Append("odata/Folders/UiPath.Server.Configuration.OData.GetUsersForFolder(key={key},includeInherited={includeInherited})?");
                    // The long key is converted with the invariant culture, e.g. 42 becomes key=42
                    // in the function call.
                    urlBuilder_.Replace("{key}", System.Uri.EscapeDataString(ConvertToString(key, System.Globalization.CultureInfo.InvariantCulture)));
                    // includeInherited is a required bool, so the function call always states it
                    // explicitly.
                    urlBuilder_.Replace("{includeInherited}", System.Uri.EscapeDataString(ConvertToString(includeInherited, System.Globalization.CultureInfo.InvariantCulture)));
                    // includeAlertsEnabled comes before the OData options and is added only when
                    // non-null. A null value omits it rather than sending false.
                    if (includeAlertsEnabled != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("includeAlertsEnabled")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(includeAlertsEnabled, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (select != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (expand != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (filter != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$filter")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(filter, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (orderby != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$orderby")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(orderby, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // Unlike GetFoldersPageByExpandedparentidsAndSkipAndTakeAsync, top and skip
                    // here are optional OData query options, not function arguments.
                    if (top != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$top")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(top, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (skip != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$skip")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(skip, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (count != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$count")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(count, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // Removes the trailing '&', or the '?' when no parameter at all was appended.
                    urlBuilder_.Length--;

                    // First hook, on the builder before the URL is fixed.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // Relative path resolved against the client's BaseAddress.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Second hook, on the final string.
                    PrepareRequest(client_, request_, url_);

                    // Returns once headers are in, leaving the body on the stream.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = false;
                    try
                    {
                        // Content headers overwrite response headers that share a name.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Sees every response before the status is checked.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        // Any status other than 200 throws below.
                        if (status_ == 200)
                        {
                            // Parses the body as ODataValueOfIEnumerableOfUserRolesDto.
                            var objectResponse_ = await ReadObjectResponseAsync<ODataValueOfIEnumerableOfUserRolesDto>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 with a body that parses to null becomes an exception.
                            if (objectResponse_.Object == null)
                            {
                                var ex = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_));
                                ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                                ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, null);
                                request_.Dispose();
                                response_.Dispose();
                                throw ex;
                            }
                            return new Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfUserRolesDto>()
                            {
                                Request = request_,
                                Response = response_,
                                Body = objectResponse_.Object,
                            };
                        }
                        else
                        {
                            // The error body is captured as text when Content is not null.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, responseText_);
                            request_.Dispose();
                            response_.Dispose();
                            throw ex;
                        }
                    }
                    finally
                    {
                        // Not triggered, since the flag stays false.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The HttpClient stays open for later calls.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        ///  Get Users To Assign
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfSearchUserDto>> GetUsersToAssignAsync(long folderId, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default)
        {
            // Same pipeline, with a single folderId argument in the GetUsersToAssign call followed
            // by the standard OData options.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                    {
                        request_.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var urlBuilder_ = new System.Text.StringBuilder();
                    urlBuilder_.Append("odata/Folders/UiPath.Server.Configuration.OData.GetUsersToAssign(folderId={folderId})?");
                    // The long folderId is converted with the invariant culture and escaped into
                    // the call.
                    urlBuilder_.Replace("{folderId}", System.Uri.EscapeDataString(ConvertToString(folderId, System.Globalization.CultureInfo.InvariantCulture)));
                    // Options are appended only when non-null, each escaped and followed by '&'.
                    if (select != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$select")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(select, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (expand != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$expand")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expand, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (filter != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$filter")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(filter, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (orderby != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$orderby")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(orderby, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (top != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$top")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(top, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (skip != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$skip")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(skip, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    if (count != null)
                    {
                        urlBuilder_.Append(System.Uri.EscapeDataString("$count")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(count, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // Trims the final '&', or the '?' when no option was given.
                    urlBuilder_.Length--;

                    // Builder-stage hook; it may still change the URL.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // Relative path resolved against the client's BaseAddress.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Final-string hook after RequestUri is set.
                    PrepareRequest(client_, request_, url_);

                    // Headers-first send; the body is read after the status check.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = false;
                    try
                    {
                        // Lookup of response headers, with content headers written over shared
                        // names.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Runs for every response, success or not.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        // Success is exactly status 200.
                        if (status_ == 200)
                        {
                            // Parses the body as ODataValueOfIEnumerableOfSearchUserDto.
                            var objectResponse_ = await ReadObjectResponseAsync<ODataValueOfIEnumerableOfSearchUserDto>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A null parse result on a 200 becomes an HttpOperationException.
                            if (objectResponse_.Object == null)
                            {
                                var ex = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_));
                                ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                                ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, null);
                                request_.Dispose();
                                response_.Dispose();
                                throw ex;
                            }
                            // Hands request, response and body to the caller, who owns the
                            // response from here.
                            return new Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfSearchUserDto>()
                            {
                                Request = request_,
                                Response = response_,
                                Body = objectResponse_.Object,
                            };
                        }
                        else
                        {
                            // Non-200: keep the body text for the exception when Content exists.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var ex = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            ex.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request_, null);
                            ex.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response_, responseText_);
                            request_.Dispose();
                            response_.Dispose();
                            throw ex;
                        }
                    }
                    finally
                    {
                        // Not triggered on any path, as the flag stays false.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The HttpClient is left undisposed.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    }
}
