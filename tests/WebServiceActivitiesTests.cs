/*
 * Three tests cover web-service activities. The first reads the Swagger text stored under
 * "rawDocument" in the service file and calls GenerateActivities twice: once with every operation
 * of the document, and once with an operation the document lacks. The two pack tests copy the
 * project into a new temporary folder, run the pack verb against an empty local feed, and then
 * check project.json or the library inside the produced package. Each pack test deletes its folder
 * in finally.
 */
using NuGet.Packaging;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// Web-service activities (part 025) from the Swagger document of tests/data/InvoiceProcess
/// (Services/InvoiceDesk.json: GetInvoice, CreateInvoice): generated as the registry sets the
/// generator up, and by a pack of the project that lists the service.
/// </summary>
[Collection(nameof(PackagerTests))]
public sealed class WebServiceActivitiesTests
{
    [Fact]
    public async Task A_Swagger_document_gives_one_activity_per_operation_and_refuses_an_operation_it_lacks()
    {
        var service = Part025Tests.Service();
        // The service file is a JSON wrapper, and the Swagger document itself is the string under
        // "rawDocument".
        var text = (string)Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "InvoiceProcess", "Services", "InvoiceDesk.json")))["rawDocument"];
        var document = (await service.LoadDocumentTextAsync("http://127.0.0.1:1/swagger.json", text, WebServiceType.Swagger, CancellationToken.None)).WebServiceInnerObject;
        var arguments = new ClientArguments { Namespace = "InvoiceDesk" };

        // The spread copies every loaded operation into the list of operations to generate.
        var generated = service.GenerateActivities(document, [.. document.Operations], arguments, false, "InvoiceDesk");
        // "RefundInvoice" is not in the document, so generation reports ServiceOperationNotFound
        // in its status instead of throwing.
        var missing = service.GenerateActivities(document, [new ClientOperation("RefundInvoice", "InvoiceDesk", "RefundInvoice")], arguments, false, "InvoiceDesk");

        Assert.Equal(GenerationStatus.Ok, generated.Status);
        // Each operation is expected to yield an exported type named after it plus "Activity".
        var types = generated.LoadAssembly().GetExportedTypes().Select(t => t.Name).ToList();
        Assert.Contains("GetInvoiceActivity", types);
        Assert.Contains("CreateInvoiceActivity", types);
        Assert.Equal(GenerationStatus.ServiceOperationNotFound, missing.Status);
    }

    [Fact]
    public async Task Pack_keeps_a_listed_web_service_whose_activities_are_not_generated_in_the_project()
    {
        var folder = Directory.CreateTempSubdirectory("web-services").FullName;
        try
        {
            var project = PackSample.CopyData("InvoiceProcess", folder);
            // A Postman collection: its activities need WPF's reference assemblies, so they are not compiled here.
            var workspaces = """[{"Id":"w1","Name":"Desk","Type":"personal","Collections":[{"Id":"c1","Name":"Invoices","UId":"col-1","Content":"{\"info\":{\"name\":\"Invoices\"},\"item\":[]}"}]}]""";
            // Replaces the Swagger service file with a Postman one under the same namespace.
            File.WriteAllText(Path.Combine(project, "Services", "InvoiceDesk.json"), new Newtonsoft.Json.Linq.JObject
            {
                ["namespace"] = "InvoiceDesk", ["webDocumentUri"] = "PMAK-0123", ["serviceType"] = "Postman",
                ["operations"] = new Newtonsoft.Json.Linq.JArray("col-1"), ["rawDocument"] = workspaces,
            }.ToString());

            // The feed passed with -s is an empty folder created here.
            var result = await PackSample.RunVerb("pack", "-p", project, "-o", Path.Combine(folder, "out"), "-s", Directory.CreateDirectory(Path.Combine(folder, "feed")).FullName);

            Assert.Equal(0, result.ExitCode);
            // After pack, project.json still lists exactly one web service, with namespace
            // InvoiceDesk.
            var services = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(project, "project.json")))["webServices"];
            Assert.Equal("InvoiceDesk", (string)Assert.Single(services)["namespace"]);
        }
        finally
        {
            Directory.Delete(folder, recursive: true);
        }
    }

    [Fact]
    public async Task Pack_puts_the_generated_activities_of_a_listed_web_service_into_the_package()
    {
        var folder = Directory.CreateTempSubdirectory("web-services").FullName;
        try
        {
            var project = PackSample.CopyData("InvoiceProcess", folder);

            var result = await PackSample.RunVerb("pack", "-p", project, "-o", Path.Combine(folder, "out"), "-s", Directory.CreateDirectory(Path.Combine(folder, "feed")).FullName);

            Assert.Equal(0, result.ExitCode);
            // result.Message is used as the path of the produced package.
            using var package = new PackageArchiveReader(result.Message);
            // The generated library is expected at lib/net6.0/ under the service namespace's name.
            var library = Path.Combine(folder, "InvoiceDesk.dll");
            package.ExtractFile("lib/net6.0/InvoiceDesk.dll", library, null);
            // TypeNames gives full type names, so matches are made on the suffix.
            var types = PackSample.TypeNames(library);
            Assert.Contains(types, t => t.EndsWith(".GetInvoiceActivity"));
            Assert.Contains(types, t => t.EndsWith(".CreateInvoiceActivity"));
        }
        finally
        {
            Directory.Delete(folder, recursive: true);
        }
    }
}
