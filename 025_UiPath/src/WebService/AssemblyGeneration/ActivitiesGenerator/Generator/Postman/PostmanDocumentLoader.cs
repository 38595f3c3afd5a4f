/*
 * Loads Postman workspaces with an API key and turns them into a PostmanDocument.
 * LoadServiceDocumentAsync calls the workspace list endpoint, then for each workspace fetches its
 * details and, through UpdateWorkspaceDetails, the full JSON of each collection and the values of
 * each environment, one sequential request at a time. LoadServiceDocumentTextAsync instead parses
 * a JSON list of workspaces already in hand. Failed sub-requests yield null or empty values that
 * later RemoveAll calls filter out, so only workspaces left with collections are returned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Generator.Interfaces;
using UiPath.Shared;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    public sealed class PostmanDocumentLoader : IPostmanDocumentLoader
    {
        private readonly IPostmanHttpClientFactory _postmanHttpClientFactory;
        private readonly PostmanDocument.Factory _postmanDocumentFactory;

        /// <summary>
        /// HTTP 429 Too Many Requests, which ErrorCodeToMessage turns into a localized message.
        /// </summary>
        const int TooManyRequestsErrorCode = 429;

        public PostmanDocumentLoader(PostmanDocument.Factory factory, IPostmanHttpClientFactory postmanHttpClientFactory)
        {
            _postmanHttpClientFactory = postmanHttpClientFactory;
            _postmanDocumentFactory = factory;
        }

        public async Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadServiceDocumentAsync(string documentUri, CancellationToken ct)
        {
            // documentUri serves as the API key: it goes to LoadWorkspacesAsync as apiKey and to
            // the document factory, whose second parameter is the key. The document is built even
            // when loading failed, and the wrapper copies the success flag, the message and the
            // external info.
            ct.ThrowIfCancellationRequested();

            var workspaces = await LoadWorkspacesAsync(documentUri, ct);

            return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.WrapObject(
                _postmanDocumentFactory(workspaces.WebServiceInnerObject, documentUri),
                workspaces.IsSuccess,
                workspaces.CustomErrorMessage,
                workspaces.AditionalInfoExternalStringUri);
        }

        public Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadServiceDocumentTextAsync(string documentUri, string text, CancellationToken ct)
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                // No request is made here. Any exception, cancellation included, is traced and
                // returned as a plain Error result instead of being thrown.
                var workspaces = JsonConvert.DeserializeObject<List<PostmanWorkspace>>(text);

                return Task.FromResult(WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Success(_postmanDocumentFactory(workspaces, documentUri)));
            }
            catch (Exception e)
            {
                e.Trace();
                return Task.FromResult(WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Error());
            }
        }


        #region Private methods

        /// <summary>
        /// The request count is one for the list, plus one per workspace, one per collection and
        /// one per environment, all sequential; two workspaces, three collections and one
        /// environment make seven requests.
        /// </summary>
        private async Task<WebServiceGenericResult<List<PostmanWorkspace>>> LoadWorkspacesAsync(string apiKey, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // A transport exception from this first GetAsync occurs outside the try below and
            // reaches the caller.
            using (var client = _postmanHttpClientFactory.CreateHttpClient(apiKey))
            using (var response = await client.GetAsync(_postmanHttpClientFactory.GetAllWorkspacesUrl(), cancellationToken))
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        var workspaces = JsonConvert.DeserializeObject<PostmanGetWorkspacesResponse>(await response.Content.ReadAsStringAsync()).Workspaces;

                        // The loop changes the listed workspace objects in place and leaves the
                        // list itself alone until after the loop, because removing items during
                        // foreach would throw.
                        foreach (PostmanWorkspace workspace in workspaces)
                        {
                            cancellationToken.ThrowIfCancellationRequested();

                            PostmanWorkspace workspaceDetails = await LoadWorkspaceAsync(workspace.Id, apiKey, cancellationToken);

                            // When the details fail to load, the workspace stays as listed; if it
                            // then has no collections, it is removed below.
                            if (workspaceDetails != null)
                            {
                                await UpdateWorkspaceDetails(workspace, workspaceDetails, apiKey, cancellationToken);

                                cancellationToken.ThrowIfCancellationRequested();
                            }
                        }

                        // Null Collections count as zero, so every returned workspace has at least
                        // one collection to offer as an operation.
                        workspaces.RemoveAll(ws => (ws.Collections?.Count ?? 0) == 0);

                        return WebServiceGenericResult<List<PostmanWorkspace>>.Success(workspaces);

                    }
                    catch (Exception ex) when (!(ex is OperationCanceledException))
                    {
                        ex.Trace();
                        return WebServiceGenericResult<List<PostmanWorkspace>>.Error();
                    }
                }
                else
                {
                    // For a non-success list call, only 429 yields a message; any other status
                    // yields empty strings.
                    var (message, externalInfo) = ErrorCodeToMessage((int)response.StatusCode);

                    return WebServiceGenericResult<List<PostmanWorkspace>>.Error(message, externalInfo);
                }
            }
        }

        /// <summary>
        /// Overwrites the listed workspace's fields from its details and replaces null lists with
        /// empty ones, so the loops and RemoveAll calls below never see null. It returns true on
        /// every path that completes, and the caller ignores the value.
        /// </summary>
        private async Task<bool> UpdateWorkspaceDetails(PostmanWorkspace workspace, PostmanWorkspace workspaceDetails, string apiKey, CancellationToken cancellationToken)
        {
            workspace.Description = workspaceDetails.Description;
            workspace.Collections = workspaceDetails.Collections ?? new List<PostmanCollection>();
            workspace.Environments = workspaceDetails.Environments ?? new List<PostmanEnvironment>();

            foreach (PostmanCollection collection in workspace.Collections)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var collectionContent = await LoadCollectionContentAsync(collection.UId, apiKey, cancellationToken);

                // The full raw JSON is kept, and PostmanActivityModel embeds it as the generated
                // activity's Content.
                collection.Content = collectionContent;

                // The description and variables are read from the same body; a body that fails to
                // parse leaves both null.
                PostmanGetCollectionResponse collectionDetails = GetCollectionDetailsFromContent(collection.Content);

                collection.Description = collectionDetails?.Collection?.Info?.Description;
                collection.Variables = collectionDetails?.Collection?.Variable;
            }

            // LoadCollectionContentAsync returns an empty string on a non-success status, so
            // collections whose fetch failed are dropped here.
            workspace.Collections.RemoveAll(col => string.IsNullOrWhiteSpace(col.Content));

            foreach (PostmanEnvironment environment in workspace.Environments)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var environmentDetails = await LoadEnvironmentAsync(environment.UId, apiKey, cancellationToken);

                // On a failed load, the environment keeps whatever Values the workspace details
                // gave it.
                if (environmentDetails != null)
                {
                    environment.Values = environmentDetails.Values;
                }
            }

            // Null entries and environments without values are removed, so no environment code is
            // generated for them.
            workspace.Environments.RemoveAll(env => (env?.Values?.Count ?? 0) == 0);

            return true;
        }

        /// <summary>
        /// Returns null on a non-success status or an unparsable body; transport exceptions
        /// propagate.
        /// </summary>
        private async Task<PostmanWorkspace> LoadWorkspaceAsync(string workspaceId, string apiKey, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            using (var client = _postmanHttpClientFactory.CreateHttpClient(apiKey))
            using (var response = await client.GetAsync(_postmanHttpClientFactory.GetWorkspaceUrl(workspaceId), cancellationToken))
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    try
                    {
                        var obj = JsonConvert.DeserializeObject<PostmanGetWorkspaceResponse>(content);

                        return obj.Workspace;
                    }
                    catch (Exception ex)
                    {
                        ex.Trace();
                        return null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the body text, or an empty string on a non-success status; that empty string is
        /// what UpdateWorkspaceDetails filters on.
        /// </summary>
        private async Task<string> LoadCollectionContentAsync(string collectionUId, string apiKey, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            using (var client = _postmanHttpClientFactory.CreateHttpClient(apiKey))
            using (var response = await client.GetAsync(_postmanHttpClientFactory.GetCollectionUrl(collectionUId), cancellationToken))
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns null, after tracing, when parsing throws.
        /// </summary>
        private PostmanGetCollectionResponse GetCollectionDetailsFromContent(string content)
        {
            try
            {
                return JsonConvert.DeserializeObject<PostmanGetCollectionResponse>(content);
            }
            catch (Exception ex)
            {
                ex.Trace();
                return null;
            }
        }

        /// <summary>
        /// Returns null on a non-success status or an unparsable body, as LoadWorkspaceAsync does.
        /// </summary>
        private async Task<PostmanEnvironment> LoadEnvironmentAsync(string environmentUId, string apiKey, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            using (var client = _postmanHttpClientFactory.CreateHttpClient(apiKey))
            using (var response = await client.GetAsync(_postmanHttpClientFactory.GetEnvironmentUrl(environmentUId), cancellationToken))
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    try
                    {
                        var obj = JsonConvert.DeserializeObject<PostmanGetEnvironmentResponse>(content);

                        return obj.Environment;
                    }
                    catch (Exception ex)
                    {
                        ex.Trace();
                        return null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only 429 maps to text; any other code gives a pair of empty strings.
        /// </summary>
        private static (string message, string externalInfo) ErrorCodeToMessage(int code)
        {
            if (code == TooManyRequestsErrorCode)
            {
                return (LocalizationResources.ErrorMessages.TooManyRequest, LocalizationResources.ErrorMessages.TooManyRequest_ExternalInfo);
            }

            return (string.Empty, string.Empty);
        }

        #endregion
    }
}
