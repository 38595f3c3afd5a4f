/*
 * Turns a URI or supplied text into a SwaggerDocument through the injected factory. The file
 * extension picks YAML or JSON parsing, and an http prefix picks loading from a URL instead of a
 * file. Parse and I/O exceptions are not caught here and reach the caller. Cancellation is checked
 * once, before any loading.
 */
using System;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using NSwag;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;

public sealed class SwaggerDocumentLoader : ISwaggerDocumentLoader
{
    private readonly IFileSystem _fileSystem;
    private readonly SwaggerDocument.Factory _swaggerDocumentFactory;

    public SwaggerDocumentLoader(IFileSystem fileSystem, SwaggerDocument.Factory swaggerDocumentFactory)
    {
        _fileSystem = fileSystem;
        _swaggerDocumentFactory = swaggerDocumentFactory;
    }

    public async Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadServiceDocumentAsync(string documentUri, CancellationToken ct)
    {
        var doc = new OpenApiDocument();

        // On cancellation a document built from an empty OpenApiDocument is still returned as a
        // success result.
        if (ct.IsCancellationRequested)
        {
            return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Success(_swaggerDocumentFactory(doc));
        }

        var ext = _fileSystem.Path.GetExtension(documentUri).ToLower();

        // A case-insensitive http prefix selects the URL loaders; anything else is treated as a
        // file path.
        if (documentUri.StartsWith("http", StringComparison.InvariantCultureIgnoreCase) ||
            documentUri.StartsWith("https", StringComparison.InvariantCultureIgnoreCase))
        {
            // Only .yaml and .yml, compared in lowercase, use the YAML parser; every other
            // extension, including none, is parsed as JSON.
            doc = ext is ".yaml" or ".yml" ? await OpenApiYamlDocument.FromUrlAsync(documentUri) : await OpenApiDocument.FromUrlAsync(documentUri);
        }
        else
        {
            doc = ext is ".yaml" or ".yml" ? await OpenApiYamlDocument.FromFileAsync(documentUri) : await OpenApiDocument.FromFileAsync(documentUri);
        }

        return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Success(_swaggerDocumentFactory(doc));
    }

    public async Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadServiceDocumentTextAsync(string documentUri, string text, CancellationToken ct)
    {
        var doc = new OpenApiDocument();

        if (ct.IsCancellationRequested)
        {
            return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Success(_swaggerDocumentFactory(doc));
        }

        // Here documentUri is used only for its extension, since the content comes from text. A
        // null extension falls through to JSON parsing.
        var ext = _fileSystem.Path.GetExtension(documentUri)?.ToLower();
        doc = ext is ".yaml" or ".yml" ? await OpenApiYamlDocument.FromYamlAsync(text) : await OpenApiDocument.FromJsonAsync(text);
        return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Success(_swaggerDocumentFactory(doc));
    }
}
