/*
 * Uploads, downloads and binds Orchestrator job attachments. An upload first POSTs the name to
 * odata/Attachments on the authenticated client. It then sends the stream to the blob URI from the
 * reply on the plain client, so the bearer-token handler is not on that path. A download GETs the
 * attachment record and streams its blob. Binding POSTs the attachment id and job key to the
 * JobAttachments endpoint. Every public operation first runs a one-time HEAD probe of
 * odata/$metadata. The probe caches in _isSupported whether the highest advertised API version is
 * at least 20.0.
 */
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json.Linq;
using UiPath.Activities.Api.Base;
using UiPath.Activities.Contracts;
using UiPath.Platform.NetCore.JobAttachments.Contracts;
using UiPath.Platform.NetCore.JobAttachments.Models;

namespace UiPath.Platform.NetCore.JobAttachments.Implementation;

internal class JobAttachmentsClient : BaseOrchestratorClient, IJobAttachments
{
    /// <summary>
    /// Endpoints are appended to the resource URL with no separator, so that URL must end in a
    /// slash; a base of "x/" gives "x/odata/Attachments".
    /// </summary>
    private const string _jobAttachmentsEndpoint = "api/JobAttachments/Post";
    private const string _attachmentsEndpoint = "odata/Attachments";
    private const string _odataMetadataEndpoint = $"odata/$metadata";

    private const string _apiSupportedVersionHeader = "api-supported-versions";
    private const string _orchestratorScope = "orchestrator";
    private static readonly Version _minOrchestratorVersion = new(20, 0);
    /// <summary>
    /// Static, so probes from all instances run one at a time, while each instance keeps its own
    /// _isSupported result.
    /// </summary>
    private static readonly SemaphoreSlim _orchestratorVersionSemaphore = new(1, 1);

    /// <summary>
    /// Null means the probe has not yet succeeded. A failed probe leaves it null, so the next call
    /// probes again. Once set, true or false stays for the instance's life.
    /// </summary>
    private bool? _isSupported;
    
    private JobAttachmentsClient() { }

    /// <summary>
    /// Passing a non-null isSupported skips the network probe entirely.
    /// </summary>
    internal JobAttachmentsClient(bool? isSupported, IAccessProvider accessProvider, IWorkflowRuntime workflowRuntime, HttpClient httpClient, HttpClient httpClientWithAuth)
        : base(accessProvider, workflowRuntime, httpClient, httpClientWithAuth)
    {
        _isSupported = isSupported;
    }

    /// <summary>
    /// The shared instance resolves its services and builds its clients only when an operation
    /// first needs them.
    /// </summary>
    public static IJobAttachments Instance { get; private set; } = new JobAttachmentsClient();

    public async Task<AttachmentDto> UploadAttachmentAsync(
        string attachmentName,
        Stream file,
        CancellationToken cancellationToken = default)
    {
        // The support check runs before argument validation, so an unsupported server yields
        // NotSupportedException even for bad arguments.
        await ThrowIfNotSupportedAsync(cancellationToken);

        if (string.IsNullOrWhiteSpace(attachmentName))
            throw new ArgumentNullException(nameof(attachmentName));
        ArgumentNullException.ThrowIfNull(file, nameof(file));

        var attachmentInfo = await PostAttachmentAsync(attachmentName, cancellationToken);
        // SendRequestAsync<T> throws instead of returning null, so only the missing BlobFileAccess
        // case needs checking before the upload.
        if (attachmentInfo is not null && attachmentInfo.BlobFileAccess is null)
            throw new OrchestratorHttpException("Response is missing BlobFileAccess information for upload.");

        // The returned record is the one from the POST; it is not re-read after the blob upload.
        await UploadFileAsync(attachmentInfo.BlobFileAccess, file, cancellationToken);
        return attachmentInfo;
    }

    private async Task<AttachmentDto> PostAttachmentAsync(
        string attachmentName,
        CancellationToken cancellationToken)
    {
        var orchestratorUri = await _accessProvider.Value.GetResourceUrl(_orchestratorScope, cancellationToken);

        var endpoint = new StringBuilder()
            .Append(orchestratorUri)
            .Append(_attachmentsEndpoint);

        var body = new JObject { ["Name"] = attachmentName };
        return await SendRequestAsync<AttachmentDto>(endpoint.ToString(), HttpMethod.Post, body.ToString(), cancellationToken);
    }

    private async Task UploadFileAsync(BlobFileAccessDto blobFileAccess, Stream file, CancellationToken cancellationToken)
    {
        using var request = new HttpRequestMessage();

        // With no verb in the reply, the upload uses PUT.
        request.Method = new HttpMethod(blobFileAccess.Verb ?? "PUT");
        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("text/plain"));

        // Calls the static overload below. The Orchestrator settings headers from the base class
        // are not sent to the blob endpoint.
        AddDefaultHeaders(request, blobFileAccess);

        request.Content = new StreamContent(file);
        request.RequestUri = blobFileAccess.Uri;

        // The default completion option buffers the reply. EnsureSuccessStatusCode throws
        // HttpRequestException on any non-2xx status.
        using var response = await _httpClient.Value.SendAsync(request, cancellationToken);
        response.EnsureSuccessStatusCode();
    }

    private static void AddDefaultHeaders(HttpRequestMessage request, BlobFileAccessDto blobFileAccess)
    {
        if (!blobFileAccess.HasHeaders())
        {
            // With no headers supplied, the Azure Blob Put Blob header is added, because that
            // operation requires a blob type.
            request.Headers.Add("x-ms-blob-type", "BlockBlob");
            return;
        }

        string[] keys = blobFileAccess.Headers.Keys;
        string[] values = blobFileAccess.Headers.Values;

        // Keys and values pair by index, and extras in the longer array are dropped; 3 keys and 2
        // values give 2 headers.
        int len = Math.Min(keys.Length, values.Length);

        for (var i = 0; i < len; i++)
        {
            request.Headers.Add(keys[i], values[i]);
        }
    }

    public async Task<Stream> DownloadAttachmentAsync(
        string attachmentId,
        CancellationToken cancellationToken = default)
    {
        await ThrowIfNotSupportedAsync(cancellationToken);

        if (string.IsNullOrWhiteSpace(attachmentId))
            throw new ArgumentNullException(nameof(attachmentId));

        var attachment = await GetAttachmentAsync(attachmentId, cancellationToken);
        // Returns null when the record has no BlobFileAccess. A BlobFileAccess without Uri already
        // fails deserialization, because Uri is Required.Always.
        if (attachment is not { BlobFileAccess.Uri: not null })
            return null;

        // The caller owns the returned blob content stream and must dispose it.
        return await _httpClient.Value.GetStreamAsync(attachment.BlobFileAccess.Uri, cancellationToken);
    }

    private async Task<AttachmentDto?> GetAttachmentAsync(string attachmentId, CancellationToken cancellationToken)
    {
        var orchestratorUri = await _accessProvider.Value.GetResourceUrl(_orchestratorScope, cancellationToken);

        // Builds the OData key path with the id inserted unquoted and unescaped, so id 5 gives
        // "odata/Attachments(5)".
        var endpoint = new StringBuilder()
            .Append(orchestratorUri)
            .Append(_attachmentsEndpoint)
            .Append('(')
            .Append(attachmentId)
            .Append(')');

        return await SendRequestAsync<AttachmentDto>(endpoint.ToString(), HttpMethod.Get, null, cancellationToken);
    }

    public async Task<AttachmentDto> BindAttachmentToJobAsync(string attachmentId, string jobKey, CancellationToken cancellationToken = default)
    {
        await ThrowIfNotSupportedAsync(cancellationToken);

        if (string.IsNullOrWhiteSpace(attachmentId))
            throw new ArgumentNullException(nameof(attachmentId));
        if (string.IsNullOrWhiteSpace(jobKey))
            throw new ArgumentNullException(nameof(jobKey));

        var body = new JObject()
        {
            ["attachmentId"] = attachmentId,
            ["jobKey"] = jobKey,
        };

        var orchestratorUri = await _accessProvider.Value.GetResourceUrl(_orchestratorScope, cancellationToken);

        var endpoint = new StringBuilder()
            .Append(orchestratorUri)
            .Append(_jobAttachmentsEndpoint);

        return await SendRequestAsync<AttachmentDto>(endpoint.ToString(), HttpMethod.Post, body.ToString(), cancellationToken);
    }

    private async Task ThrowIfNotSupportedAsync(CancellationToken cancellationToken)
    {
        await InitOrchestratorApiVersionAsync(cancellationToken);

        // After initialization returns, _isSupported always has a value, because the probe either
        // sets it or throws.
        if (!_isSupported!.Value)
            throw new NotSupportedException();
    }

    /// <summary>
    /// Any failure, including network, auth, a missing header, a version parse error or
    /// cancellation, gives false. Nothing is cached, so a later call probes again.
    /// </summary>
    public async Task<bool> CheckSupportAsync(CancellationToken cancellationToken)
    {
        try
        {
            await InitOrchestratorApiVersionAsync(cancellationToken);
        }
        catch
        {
            return false;
        }

        return _isSupported!.Value;
    }

    private async Task InitOrchestratorApiVersionAsync(CancellationToken cancellationToken)
    {
        // This fast path skips the semaphore once a result is cached.
        if (_isSupported.HasValue)
            return;

        // WaitAsync sits outside the try, so a cancelled wait throws without releasing a slot it
        // never took.
        await _orchestratorVersionSemaphore.WaitAsync(cancellationToken);

        try
        {
            // Checks again, because a concurrent caller on this instance may have finished the
            // probe while this one waited.
            if (_isSupported.HasValue)
                return;

            var orchestratorUri = await _accessProvider.Value.GetResourceUrl(_orchestratorScope, cancellationToken);
            // HEAD fetches only the headers; the metadata document itself is not needed.
            using var request = new HttpRequestMessage(HttpMethod.Head, orchestratorUri + _odataMetadataEndpoint);

            using var response = await _httpClientWithAuth.Value.SendAsync(request, cancellationToken);
            response.EnsureSuccessStatusCode();

            // HttpHeaders.GetValues throws InvalidOperationException when the header is absent.
            // Only the first header value is used.
            var supportedHeader = response.Headers.GetValues(_apiSupportedVersionHeader).FirstOrDefault();
            if (string.IsNullOrEmpty(supportedHeader))
                throw new NotSupportedException();

            // For "18.0,20.0" the maximum is 20.0, which passes; "19.1" alone fails because 19.1
            // is below 20.0.
            var versions = supportedHeader.Split(',').Select(Version.Parse);
            var maxSupportedVersion = versions.Max();

            _isSupported = maxSupportedVersion >= _minOrchestratorVersion;
        }
        finally
        {
            _orchestratorVersionSemaphore.Release();
        }
    }
}
