using Microsoft.Rest;
using Newtonsoft.Json;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.WebSockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Orchestrator.Web.ClientV3
{
	[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class AutopilotForRobotsDataClient : NSwagClientBase, IAutopilotForRobotsDataClient
	{
		HttpClient _httpClient;
		System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;

		/// <param name="configuration">Configuration from which to initialize</param>
		/// <param name="httpClient">The HttpClient instance used to send requests (it should not be disposed by the caller)</param>
		public AutopilotForRobotsDataClient(NSwagClientConfig configuration, System.Net.Http.HttpClient httpClient) : base (configuration)
		{
			_httpClient = httpClient;
			_settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(CreateSerializerSettings);
		}

        private Newtonsoft.Json.JsonSerializerSettings CreateSerializerSettings()
        {
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.PreserveReferencesHandling = PreserveReferencesHandling.All;
            UpdateJsonSerializerSettings(settings);
            return settings;
        }

		protected override Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get { return _settings.Value; } }


        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<BlobFileDto>>> ListFilesAsync(System.Guid jobKey, string directoryPrefix = null, string fileNameGlob = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("api/AutopilotForRobotsData/{jobKey}?");
            urlBuilder_.Replace("{jobKey}", System.Uri.EscapeDataString(ConvertToString(jobKey, System.Globalization.CultureInfo.InvariantCulture)));            if (directoryPrefix != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("directoryPrefix")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(directoryPrefix, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (fileNameGlob != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("fileNameGlob")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(fileNameGlob, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            urlBuilder_.Length--;

            var httpClient = _httpClient;
            var disposeHttpClient = false;
            try
            {
                using (var request = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                        request.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));

                    request.Method = new System.Net.Http.HttpMethod("GET");
                    request.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    PrepareRequest(httpClient, request, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(httpClient, request, url_);

                    var response = await httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse = false;
                    try
                    {
                        var headers = System.Linq.Enumerable.ToDictionary(response.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item_ in response.Content.Headers)
                                headers[item_.Key] = item_.Value;
                        }

                        ProcessResponse(httpClient, response);

                        var status_ = (int)response.StatusCode;

                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.IReadOnlyList<BlobFileDto>>(response, headers, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                var nullException = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_));
                                nullException.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                                nullException.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, null);
                                request.Dispose();
                                response.Dispose();
                                throw nullException;
                            }

                            return new Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<BlobFileDto>>()
                            {
                                Request = request,
                                Response = response,
                                Body = objectResponse_.Object
                            };
                        }
                        else
                        {
                            var responseData_ = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var exception = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            exception.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                            exception.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, responseData_);
                            request.Dispose();
                            if (response != null)
                                response.Dispose();
                            throw exception;
                        }
                    }
                    finally
                    {
                        if (disposeResponse)
                            response.Dispose();
                    }
                }
            }
            finally
            {
                if (disposeHttpClient)
                    httpClient.Dispose();
            }
        }

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetReadDirUriAsync(System.Guid jobKey, string directoryPrefix = null, int? expiryInMinutes = null, string contentType = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("api/AutopilotForRobotsData/{jobKey}/readdir?");
            urlBuilder_.Replace("{jobKey}", System.Uri.EscapeDataString(ConvertToString(jobKey, System.Globalization.CultureInfo.InvariantCulture)));            if (directoryPrefix != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("directoryPrefix")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(directoryPrefix, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (expiryInMinutes != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("expiryInMinutes")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expiryInMinutes, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (contentType != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("contentType")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(contentType, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            urlBuilder_.Length--;

            var httpClient = _httpClient;
            var disposeHttpClient = false;
            try
            {
                using (var request = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                        request.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));

                    request.Method = new System.Net.Http.HttpMethod("GET");
                    request.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    PrepareRequest(httpClient, request, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(httpClient, request, url_);

                    var response = await httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse = false;
                    try
                    {
                        var headers = System.Linq.Enumerable.ToDictionary(response.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item_ in response.Content.Headers)
                                headers[item_.Key] = item_.Value;
                        }

                        ProcessResponse(httpClient, response);

                        var status_ = (int)response.StatusCode;

                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<BlobFileAccessDto>(response, headers, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                var nullException = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_));
                                nullException.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                                nullException.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, null);
                                request.Dispose();
                                response.Dispose();
                                throw nullException;
                            }

                            return new Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>()
                            {
                                Request = request,
                                Response = response,
                                Body = objectResponse_.Object
                            };
                        }
                        else
                        {
                            var responseData_ = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var exception = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            exception.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                            exception.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, responseData_);
                            request.Dispose();
                            if (response != null)
                                response.Dispose();
                            throw exception;
                        }
                    }
                    finally
                    {
                        if (disposeResponse)
                            response.Dispose();
                    }
                }
            }
            finally
            {
                if (disposeHttpClient)
                    httpClient.Dispose();
            }
        }

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetWriteDirUriAsync(System.Guid jobKey, string directoryPrefix = null, int? expiryInMinutes = null, string contentType = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("api/AutopilotForRobotsData/{jobKey}/writedir?");
            urlBuilder_.Replace("{jobKey}", System.Uri.EscapeDataString(ConvertToString(jobKey, System.Globalization.CultureInfo.InvariantCulture)));            if (directoryPrefix != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("directoryPrefix")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(directoryPrefix, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (expiryInMinutes != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("expiryInMinutes")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(expiryInMinutes, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (contentType != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("contentType")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(contentType, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            urlBuilder_.Length--;

            var httpClient = _httpClient;
            var disposeHttpClient = false;
            try
            {
                using (var request = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                        request.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));

                    request.Method = new System.Net.Http.HttpMethod("GET");
                    request.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    PrepareRequest(httpClient, request, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(httpClient, request, url_);

                    var response = await httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse = false;
                    try
                    {
                        var headers = System.Linq.Enumerable.ToDictionary(response.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item_ in response.Content.Headers)
                                headers[item_.Key] = item_.Value;
                        }

                        ProcessResponse(httpClient, response);

                        var status_ = (int)response.StatusCode;

                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<BlobFileAccessDto>(response, headers, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                var nullException = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_));
                                nullException.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                                nullException.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, null);
                                request.Dispose();
                                response.Dispose();
                                throw nullException;
                            }

                            return new Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>()
                            {
                                Request = request,
                                Response = response,
                                Body = objectResponse_.Object
                            };
                        }
                        else
                        {
                            var responseData_ = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var exception = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            exception.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                            exception.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, responseData_);
                            request.Dispose();
                            if (response != null)
                                response.Dispose();
                            throw exception;
                        }
                    }
                    finally
                    {
                        if (disposeResponse)
                            response.Dispose();
                    }
                }
            }
            finally
            {
                if (disposeHttpClient)
                    httpClient.Dispose();
            }
        }

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetWriteUriAsync(System.Guid jobKey, string fileName = null, string contentType = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("api/AutopilotForRobotsData/{jobKey}/write?");
            urlBuilder_.Replace("{jobKey}", System.Uri.EscapeDataString(ConvertToString(jobKey, System.Globalization.CultureInfo.InvariantCulture)));            if (fileName != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("fileName")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(fileName, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (contentType != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("contentType")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(contentType, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            urlBuilder_.Length--;

            var httpClient = _httpClient;
            var disposeHttpClient = false;
            try
            {
                using (var request = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                        request.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));

                    request.Method = new System.Net.Http.HttpMethod("GET");
                    request.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    PrepareRequest(httpClient, request, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(httpClient, request, url_);

                    var response = await httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse = false;
                    try
                    {
                        var headers = System.Linq.Enumerable.ToDictionary(response.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item_ in response.Content.Headers)
                                headers[item_.Key] = item_.Value;
                        }

                        ProcessResponse(httpClient, response);

                        var status_ = (int)response.StatusCode;

                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<BlobFileAccessDto>(response, headers, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                var nullException = new Microsoft.Rest.HttpOperationException(string.Format("Response was null, but status code was '{0}' which was not expected.", status_));
                                nullException.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                                nullException.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, null);
                                request.Dispose();
                                response.Dispose();
                                throw nullException;
                            }

                            return new Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>()
                            {
                                Request = request,
                                Response = response,
                                Body = objectResponse_.Object
                            };
                        }
                        else
                        {
                            var responseData_ = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var exception = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            exception.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                            exception.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, responseData_);
                            request.Dispose();
                            if (response != null)
                                response.Dispose();
                            throw exception;
                        }
                    }
                    finally
                    {
                        if (disposeResponse)
                            response.Dispose();
                    }
                }
            }
            finally
            {
                if (disposeHttpClient)
                    httpClient.Dispose();
            }
        }

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> CleanupAsync(System.Guid jobKey, string api_version = null, System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("api/AutopilotForRobotsData/{jobKey}");
            urlBuilder_.Replace("{jobKey}", System.Uri.EscapeDataString(ConvertToString(jobKey, System.Globalization.CultureInfo.InvariantCulture)));
            var httpClient = _httpClient;
            var disposeHttpClient = false;
            try
            {
                using (var request = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                        request.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));

                    request.Method = new System.Net.Http.HttpMethod("DELETE");

                    PrepareRequest(httpClient, request, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(httpClient, request, url_);

                    var response = await httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse = false;
                    try
                    {
                        var headers = System.Linq.Enumerable.ToDictionary(response.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item_ in response.Content.Headers)
                                headers[item_.Key] = item_.Value;
                        }

                        ProcessResponse(httpClient, response);

                        var status_ = (int)response.StatusCode;

                        if (status_ == 204)
                        {
                            return new Microsoft.Rest.HttpOperationResponse()
                            {
                                Response = response,
                            };
                        }
                        else
                        {
                            var responseData_ = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var exception = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            exception.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                            exception.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, responseData_);
                            request.Dispose();
                            if (response != null)
                                response.Dispose();
                            throw exception;
                        }
                    }
                    finally
                    {
                        if (disposeResponse)
                            response.Dispose();
                    }
                }
            }
            finally
            {
                if (disposeHttpClient)
                    httpClient.Dispose();
            }
        }

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ZipAsync(System.Guid jobKey, string directoryPrefix = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("api/AutopilotForRobotsData/{jobKey}/zip?");
            urlBuilder_.Replace("{jobKey}", System.Uri.EscapeDataString(ConvertToString(jobKey, System.Globalization.CultureInfo.InvariantCulture)));            if (directoryPrefix != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("directoryPrefix")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(directoryPrefix, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            urlBuilder_.Length--;

            var httpClient = _httpClient;
            var disposeHttpClient = false;
            try
            {
                using (var request = new System.Net.Http.HttpRequestMessage())
                {
                    if (api_version != null)
                        request.Headers.TryAddWithoutValidation("api-version", ConvertToString(api_version, System.Globalization.CultureInfo.InvariantCulture));

                    request.Method = new System.Net.Http.HttpMethod("GET");

                    PrepareRequest(httpClient, request, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(httpClient, request, url_);

                    var response = await httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse = false;
                    try
                    {
                        var headers = System.Linq.Enumerable.ToDictionary(response.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item_ in response.Content.Headers)
                                headers[item_.Key] = item_.Value;
                        }

                        ProcessResponse(httpClient, response);

                        var status_ = (int)response.StatusCode;

                        if (status_ == 200)
                        {
                            return new Microsoft.Rest.HttpOperationResponse()
                            {
                                Response = response,
                            };
                        }
                        else
                        {
                            var responseData_ = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var exception = new Microsoft.Rest.HttpOperationException(string.Format("Operation returned invalid status code '{0}'.", status_));
                            exception.Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, null);
                            exception.Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, responseData_);
                            request.Dispose();
                            if (response != null)
                                response.Dispose();
                            throw exception;
                        }
                    }
                    finally
                    {
                        if (disposeResponse)
                            response.Dispose();
                    }
                }
            }
            finally
            {
                if (disposeHttpClient)
                    httpClient.Dispose();
            }
        }
	}
}
