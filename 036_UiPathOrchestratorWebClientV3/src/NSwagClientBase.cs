/*
 * Generated clients derive from NSwagClientBase, which holds their configuration and the JSON
 * settings each client supplies. ReadObjectResponseAsync turns a response body into a typed
 * object, either by buffering the text or by streaming it, depending on ReadResponseAsString.
 * ConvertToString turns parameter values into text. UpdateJsonSerializerSettings, the two
 * PrepareRequest overloads and ProcessResponse are empty virtual hooks that derived clients
 * override; FoldersClient, for one, calls UpdateJsonSerializerSettings once while it lazily builds
 * its settings.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    /// <summary>
    /// Settings handed to every generated client of this part when it is made.
    /// </summary>
    public partial class NSwagClientConfig
    {
    }

    /// <summary>
    /// Base of the generated clients: holds their configuration and the hooks each call runs
    /// (before a request is sent, after a response arrives, and when the JSON settings are made).
    /// </summary>
    public abstract class NSwagClientBase
    {
        /// <summary>
        /// Protected, so only derived clients construct it. The configuration is stored as given
        /// and is not checked for null.
        /// </summary>
        protected NSwagClientBase(NSwagClientConfig configuration)
        {
            Configuration = configuration;
        }

        protected NSwagClientConfig Configuration { get; }

        /// <summary>
        /// FoldersClient returns one lazily built instance from this property, so all of its
        /// deserializations share the same settings.
        /// </summary>
        protected abstract Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get; }

        /// <summary>
        /// False by default, so bodies are streamed and Text comes back empty. Set to true to
        /// buffer the whole body so its text is kept with the result and with any deserialization
        /// error.
        /// </summary>
        public bool ReadResponseAsString { get; set; }

        protected struct ObjectResponseResult<T>
        {
            public ObjectResponseResult(T responseObject, string responseText)
            {
                this.Object = responseObject;
                this.Text = responseText;
            }

            public T Object { get; }

            public string Text { get; }
        }

        protected virtual async Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(HttpResponseMessage response, IReadOnlyDictionary<string, IEnumerable<string>> headers, System.Threading.CancellationToken cancellationToken)
        {
            // A null response or null content returns default(T), meaning null for classes or 0
            // for numbers, with empty text instead of throwing.
            if (response == null || response.Content == null)
            {
                return new ObjectResponseResult<T>(default(T), string.Empty);
            }

            if (ReadResponseAsString)
            {
                var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    var typedBody = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);
                    return new ObjectResponseResult<T>(typedBody, responseText);
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                    // The JsonException is wrapped in an HttpOperationException whose Response
                    // carries the text already read, so the caller can see the body that failed.
                    throw new Microsoft.Rest.HttpOperationException(message, exception) { Response = new HttpResponseMessageWrapper(response, responseText) };
                }
            }
            else
            try
            {
                // Disposing the readers also disposes the stream once the body has been read.
                using (var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                using (var streamReader = new System.IO.StreamReader(responseStream))
                using (var jsonTextReader = new Newtonsoft.Json.JsonTextReader(streamReader))
                {
                    var serializer = Newtonsoft.Json.JsonSerializer.Create(JsonSerializerSettings);
                    var typedBody = serializer.Deserialize<T>(jsonTextReader);
                    return new ObjectResponseResult<T>(typedBody, string.Empty);
                }
            }
            catch (Newtonsoft.Json.JsonException exception)
            {
                var message = "Could not deserialize the response body stream as " + typeof(T).FullName + ".";
                // The text is null here because the stream was consumed without being kept.
                throw new Microsoft.Rest.HttpOperationException(message, exception) { Response = new HttpResponseMessageWrapper(response, null) };
            }
        }

		/// <summary>
		/// The order of checks matters: byte[] is handled before general arrays, otherwise it would
		/// be joined element by element instead of encoded as Base64.
		/// </summary>
		protected string ConvertToString(object value, System.Globalization.CultureInfo cultureInfo)
		{
			if (value == null)
			{
				return "";
			}

			if (value is System.Enum)
			{
				string name = System.Enum.GetName(value.GetType(), value);
				if (name != null)
				{
					var field = System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
					if (field != null)
					{
						var attribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(System.Runtime.Serialization.EnumMemberAttribute))
							as System.Runtime.Serialization.EnumMemberAttribute;
						if (attribute != null)
						{
							// An EnumMember attribute's Value takes priority over the member name;
							// a null Value falls back to the name.
							return attribute.Value != null ? attribute.Value : name;
						}
					}

					// With no attribute, the underlying number is returned. For example,
					// CredentialType.Orchestrator gives "2". A value with no name skips this block
					// and becomes its number at the final Convert.ToString.
					var converted = System.Convert.ToString(System.Convert.ChangeType(value, System.Enum.GetUnderlyingType(value.GetType()), cultureInfo));
					return converted == null ? string.Empty : converted;
				}
			}
			else if (value is bool)
			{
				// true becomes "true" rather than "True".
				return System.Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
			}
			else if (value is byte[])
			{
				// For example, new byte[] { 1, 2, 3 } becomes "AQID".
				return System.Convert.ToBase64String((byte[]) value);
			}
			else if (value.GetType().IsArray)
			{
				// Each element is converted recursively and the results are joined with commas;
				// new[] { true, false } gives "true,false". OfType drops null elements, so { "a",
				// null, "b" } gives "a,b".
				var array = System.Linq.Enumerable.OfType<object>((System.Array) value);
				return string.Join(",", System.Linq.Enumerable.Select(array, o => ConvertToString(o, cultureInfo)));
			}

            // The culture decides number formatting; 1.5 gives "1,5" under a culture that uses a
            // comma as the decimal separator.
            var result = System.Convert.ToString(value, cultureInfo);
            return result == null ? "" : result;
		}

        /// <summary>
        /// Empty by default, leaving Newtonsoft's defaults in place; an override can add converters
        /// or other options.
        /// </summary>
        protected virtual void UpdateJsonSerializerSettings(Newtonsoft.Json.JsonSerializerSettings settings)
        {
        }

        /// <summary>
        /// Empty hook that receives the URL builder; a derived client can change the request here.
        /// </summary>
        protected virtual void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, System.Text.StringBuilder urlBuilder)
        {
        }

        /// <summary>
        /// Same hook in the form that receives the URL as a finished string.
        /// </summary>
        protected virtual void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, string url)
        {
        }

        /// <summary>
        /// Empty hook that a derived client can override to inspect the response.
        /// </summary>
        protected virtual void ProcessResponse(System.Net.Http.HttpClient client, System.Net.Http.HttpResponseMessage response)
        {
        }
    }

    /// <summary>
    /// A file sent as a multipart form part.
    /// </summary>
    public partial class FileParameter
    {
    }

    /// <summary>
    /// A file returned by an operation whose response body is a binary stream.
    /// </summary>
    public partial class FileResponse
    {
    }
}
