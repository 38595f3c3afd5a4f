/*
 * Tests the web-service activities generator service as its service registry sets it up. Service
 * builds a fresh locator with the real file system and a no-op output logger, registers the
 * generator's services and resolves the service. Each test takes a new instance. The tests check
 * how the document kind is told from an address, that a small OpenAPI document loads with its name
 * and operation, and that a SOAP document is refused with a message.
 */
using System.IO.Abstractions;
using UiPath.Studio.App.Desktop.NoOpImplementations;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// Web-service activities (part 025): the generator service as its registry sets it up, telling
/// the kind of a document and loading a Swagger document (generating its activities:
/// tests/WebServiceActivitiesTests.cs).
/// </summary>
public class Part025Tests
{
    /// <summary>
    /// A minimal OpenAPI 3.0 document with a single GET operation, GetPet, taking a required
    /// integer path parameter.
    /// </summary>
    private const string PetStore = """
        {"openapi":"3.0.0","info":{"title":"Pet Store","version":"1"},"servers":[{"url":"http://127.0.0.1:1/api"}],
         "paths":{"/pets/{id}":{"get":{"operationId":"GetPet","parameters":[{"name":"id","in":"path","required":true,"schema":{"type":"integer"}}],
         "responses":{"200":{"description":"ok","content":{"application/json":{"schema":{"type":"string"}}}}}}}}}
        """;

    internal static IActivitiesGeneratorService Service()
    {
        var locator = UiPath.Studio.App.ServiceLocator.ServiceLocator.New();
        locator.RegisterInstance<IFileSystem>(new FileSystem());
        // The file system and the logger are registered ahead of the generator's own services,
        // which are then resolved from the same locator.
        locator.RegisterType<IOutputLoggerService, NoOpOutputLoggerService>();
        UiPath.WebService.AssemblyGeneration.ServiceRegistry.Register(locator);
        return locator.ResolveType<IActivitiesGeneratorService>();
    }

    /// <summary>
    /// The three kinds are told apart by the address as given: a .wsdl address, a PMAK- key and a
    /// .json address.
    /// </summary>
    [Theory]
    [InlineData("http://127.0.0.1/Service.wsdl", WebServiceType.Soap)]
    [InlineData("PMAK-0123", WebServiceType.Postman)]
    [InlineData("http://127.0.0.1/swagger.json", WebServiceType.Swagger)]
    public void The_document_address_tells_the_service_type(string address, WebServiceType expected)
    {
        Assert.Equal(expected, Service().GetWebServiceType(address));
    }

    [Fact]
    public async Task A_Swagger_document_loads_with_its_service_name_and_operations()
    {
        var service = Service();

        // The document text is passed in directly, together with its address and its type.
        var loaded = await service.LoadDocumentTextAsync("http://127.0.0.1:1/swagger.json", PetStore, WebServiceType.Swagger, CancellationToken.None);

        Assert.True(loaded.IsSuccess);
        var document = loaded.WebServiceInnerObject;
        // The title Pet Store comes back as the service name PetStore, with the space dropped.
        Assert.Equal("PetStore", document.ServiceName);
        Assert.Equal(["GetPet"], document.Operations.Select(o => o.Id));
    }

    [Fact]
    public async Task Soap_documents_are_refused()
    {
        var loaded = await Service().LoadDocumentTextAsync("http://127.0.0.1/Service.wsdl", "<definitions/>", WebServiceType.Soap, CancellationToken.None);

        // The refusal is reported through the result's success flag and message rather than by
        // throwing.
        Assert.False(loaded.IsSuccess);
        Assert.Equal("SOAP services are not supported.", loaded.CustomErrorMessage);
    }
}
