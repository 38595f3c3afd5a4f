/*
 * Loads SOAP, Swagger or Postman service descriptions through per-type loader factories and turns
 * the selected operations into a compiled activity assembly. GenerateActivities joins assembly
 * attributes, the client code, two embedded base-class sources and each activity's generated code
 * into one source text. It then passes that text, with an optional JSON metadata resource, to a
 * fresh compiler builder. The service type comes from the path or text: a "wsdl" suffix or an
 * XML-looking file means SOAP, a "PMAK-" prefix means Postman, and anything else means Swagger.
 * Generation failures become status results, while load failures are traced and rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Newtonsoft.Json;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Workflow.Shared.ActivitiesMetadata;
using System.Diagnostics;
using System.Activities;
using UiPath.ActivitiesMetadata;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service
{
    public sealed class ActivitiesGeneratorService : IActivitiesGeneratorService
    {
        private readonly IFileSystem _fileSystem;
        private readonly Func<ISoapDocumentLoader> _soapDocumentLoaderFactory;
        private readonly Func<ISwaggerDocumentLoader> _swaggerDocumentLoaderFactory;
        private readonly Func<PostmanDocumentLoader> _postmanDocumentLoaderFactory;
        private const string ActivityCodeResource = "BaseActivityCode.cs";
        /// <summary>
        /// A factory, so each generation call configures its own builder.
        /// </summary>
        private readonly Func<ICompilerBuilder> _compilerBuilder;

        public ActivitiesGeneratorService(
            IFileSystem extendedFileSystem,
            Func<Generator.SOAP.SoapDocumentLoader> soapDocumentLoaderFactory, Func<Generator.Swagger.SwaggerDocumentLoader> swaggerDocumentLoaderFactory, Func<PostmanDocumentLoader> postmanDocumentLoaderFactory,Func<ICompilerBuilder> compilerBuilder)
        {
            _fileSystem = extendedFileSystem;
            _soapDocumentLoaderFactory = soapDocumentLoaderFactory;
            _swaggerDocumentLoaderFactory = swaggerDocumentLoaderFactory;
            _postmanDocumentLoaderFactory = postmanDocumentLoaderFactory;
            _compilerBuilder = compilerBuilder;
        }

        public GenerationResult GenerateActivities(
            IWebDocument<IClientInfo<BaseActivityModel>> document,
            List<ClientOperation> selectedActivities,
            ClientArguments clientArguments,
            bool includeDebug, string uniqueReference)
        {
            try
            {
                var info = document.GenerateClientInfo(clientArguments);
                var classCodeBuilder = new StringBuilder();

                // Uniqueness assembly metadata
                classCodeBuilder.AppendLine("[assembly:System.Reflection.AssemblyVersion(\"1.0.0\")]");
                // Stamps the caller's reference string into the assembly metadata, so two builds
                // of the same namespace differ in their metadata.
                classCodeBuilder.AppendLine($"[assembly:System.Reflection.AssemblyMetadata(\"UniqueReference\", \"{uniqueReference}\")]");

                classCodeBuilder.AppendLine(info.ClientCode)
                    .AppendLine();

                // Shared base code comes first, then the base code named by the client info;
                // either lookup throws unless exactly one resource matches, and that exception
                // ends in the general catch below.
                classCodeBuilder.AppendLine(GetBaseActivityCode(ActivityCodeResource));
                classCodeBuilder.AppendLine(GetBaseActivityCode(info.BaseActivityResource));

                var activities = info.GetClientActivities(selectedActivities).ToList();

                // A count mismatch means some selected operation has no generated model. Each
                // selected Id missing from the models is logged and nothing is compiled. Example:
                // three selected and two returned gives one log entry and
                // ServiceOperationNotFound.
                if (activities.Count != selectedActivities.Count)
                {
                    var infoActivities = activities.ToList();
                    foreach (var selectedActivity in selectedActivities)
                    {
                        if (!infoActivities.Where(ca => ca.OperationId == selectedActivity.Id).Any())
                        {
                            Trace.TraceError($"Could not find code for operation {selectedActivity.Id} from client {selectedActivity.Client} with {selectedActivity.Name} and {selectedActivity.Method}.");
                        }
                    }
                    return new GenerationResult(GenerationStatus.ServiceOperationNotFound, null, null, null);
                }

                // Aggregate is used only to append each activity's code to the shared builder; its
                // return value is discarded.
                activities.Aggregate(classCodeBuilder, (cb, a) => cb.AppendLine(a.GenerateCode()));

                // References come from both the activities and the client, and the namespace from
                // the arguments becomes the assembly name.
                var compilerBuilder = _compilerBuilder.Invoke()
                    .WithAssemblyReferenceNames(info.ActivitiesReferencedAssemblies)
                    .WithAssemblyReferenceNames(info.ClientReferencedAssemblies)
                    .WithFileSystem(_fileSystem)
                    .WithAssemblyName(clientArguments.Namespace)
                    .WithDebug(includeDebug);

                var activitiesDescriptor = GetActivitiesJsonResource(activities, clientArguments.Namespace);

                return compilerBuilder.Compile(classCodeBuilder.ToString(), activitiesDescriptor == null ? null : new[] { activitiesDescriptor });
            }
            catch (RecoverableException ex)
            {
                // RecoverableException carries a message that is returned as
                // CustomMessageProvided. Any other exception is traced and falls through to
                // ActivitiesNotCompiled.
                Trace.TraceError($"{nameof(ActivitiesGeneratorService)}.{nameof(GenerateActivities)}: {ex}");
                return new GenerationResult(GenerationStatus.CustomMessageProvided, ex.Message);
            }
            catch (Exception e)
            {
                Trace.TraceError($"{nameof(ActivitiesGeneratorService)}.{nameof(GenerateActivities)}: {e}");
            }

            return new GenerationResult(GenerationStatus.ActivitiesNotCompiled, null, null, null);
        }

        /// <summary>
        /// Builds an embedded JSON resource describing each activity whose model gives a base class
        /// type. It returns null when no models were passed or when anything throws, so a metadata
        /// problem never blocks compilation.
        /// </summary>
        private ResourceDescription GetActivitiesJsonResource(IEnumerable<BaseActivityModel> activities, string libraryName)
        {
            try
            {
                var activitiesInfo = activities
                .Where(a => a.GetBaseClassType() is not null)
                .Select(a =>
                {
                    // Only Swagger models carry method parameters; for every other model this is
                    // null, so Request is described as a single property.
                    var requestParameters = (a as Generator.Swagger.SwaggerActivityModel)?.MethodParameters;

                    // Example: Namespace "N" and ActivityName "A" give FullName "N.AActivity".
                    // Properties come only from those declared directly on the base class type,
                    // not from inherited ones.
                    var activityInfo = new ActivityInformation
                    {
                        DisplayNameKey = a.ActivityName,
                        DescriptionKey = a.Description,
                        CategoryKey = a.Category,
                        FullName = $"{a.Namespace}.{a.ActivityName}Activity",
                        Properties = a.GetBaseClassType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                                        .SelectMany(p => GetPropertyInformation(p, requestParameters)).ToList()
                    };
                    return activityInfo;
                })
                .ToList();

                if (!activities.Any())
                {
                    return null;
                }

                // Example: libraryName "Lib" gives "Lib.Resources.ActivitiesMetadata.json".
                var resourcePath = $"{libraryName}.Resources.ActivitiesMetadata.json";
                var assemblyInformation = new ActivitiesAssemblyInformation { Activities = activitiesInfo };

                // Serialization runs each time the compiler asks for the data, and null properties
                // are left out of the JSON.
                Func<MemoryStream> streamFactory = () => {
                    var json = JsonConvert.SerializeObject(assemblyInformation, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    return new MemoryStream(Encoding.UTF8.GetBytes(json));
                };

                return new ResourceDescription(resourcePath, streamFactory, false);
            }
            catch (Exception ex)
            {
                ex.Trace();
                return null;
            }
        }

        /// <summary>
        /// Maps one base-class property to metadata entries. A Swagger Request property is expanded
        /// into one entry per method parameter, each prefixed with an underscore and sharing the
        /// Request property's required flag and category. Example: parameters id and body give
        /// "_id" and "_body".
        /// </summary>
        private static IEnumerable<PropertyInformation> GetPropertyInformation(PropertyInfo property, IEnumerable<Generator.Swagger.MethodParameter> requestParameters)
        {
            if (requestParameters != null && property.Name == "Request")
            {
                return requestParameters.Select(param => new PropertyInformation
                {
                    Name = "_" + param.Name,
                    DisplayNameKey = param.Name,
                    IsPrincipal = true,
                    TooltipKey = param.Name,
                    IsRequired = property.GetCustomAttribute(typeof(RequiredArgumentAttribute)) is not null,
                    Category = new PropertyCategoryInformation { Name = (property.GetCustomAttribute(typeof(CategoryAttribute)) as CategoryAttribute)?.Category },
                    IsVisible = true
                });
            }

            // Every other property yields a single entry named after itself; a missing Category
            // attribute leaves the category name null.
            return new[]
            {
                new PropertyInformation
                {
                    Name = property.Name,
                    DisplayNameKey = property.Name,
                    IsPrincipal = true,
                    TooltipKey = property.Name,
                    IsRequired = property.GetCustomAttribute(typeof(RequiredArgumentAttribute)) is not null,
                    Category = new PropertyCategoryInformation { Name = (property.GetCustomAttribute(typeof(CategoryAttribute)) as CategoryAttribute)?.Category },
                    IsVisible = true
                }
            };
        }

        public Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadDocumentAsync(
            string documentPath, CancellationToken ct)
        {
            try
            {
                // Trimming before detection lets a path with surrounding spaces still match the
                // wsdl suffix or the PMAK prefix; a null path throws here and is traced and
                // rethrown.
                documentPath = documentPath.Trim();
                // The catch sees only exceptions thrown while choosing the loader or starting the
                // load; a fault in the returned task reaches the caller without being traced here.
                return GetDocumentLoader(documentPath)
                    .LoadServiceDocumentAsync(documentPath, ct);
            }
            catch (Exception ex)
            {
                ex.Trace();
                throw;
            }
        }

        public Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadDocumentTextAsync(
            string documentUri, string text, WebServiceType serviceType, CancellationToken ct)
        {
            // The loader is chosen by the declared type rather than by inspecting the text, and
            // this call sits outside the try.
            var documentLoader = GetDocumentLoader(serviceType);
            try
            {
                return documentLoader.LoadServiceDocumentTextAsync(
                    documentUri, text, ct);
            }
            catch (Exception ex)
            {
                ex.Trace();
                throw;
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins: a "wsdl" ending in any case, then an
        /// existing file that starts with '&lt;', then a "PMAK-" prefix. Example: "svc.WSDL" gives
        /// SOAP, and "pmak-1" gives Postman unless a file of that name exists and starts with
        /// '&lt;'.
        /// </summary>
        public WebServiceType GetWebServiceType(string documentPath)
        {
            if (Path.GetExtension(documentPath).Equals("wsdl", StringComparison.InvariantCultureIgnoreCase) ||
                documentPath.EndsWith("wsdl", StringComparison.InvariantCultureIgnoreCase))
            {
                return WebServiceType.Soap;
            }
            if (_fileSystem.File.Exists(documentPath))
            {
                if (CheckPossibleXmlSyntax(documentPath))
                {
                    return WebServiceType.Soap;
                }
            }
            if (documentPath.StartsWith("PMAK-", StringComparison.OrdinalIgnoreCase))
            {
                return WebServiceType.Postman;
            }
            return WebServiceType.Swagger;
        }

        /// <summary>
        /// Requires exactly one resource of the calling assembly whose name ends with baseName, so
        /// an ambiguous suffix fails instead of picking one. Example: "BaseActivityCode.cs" matches
        /// "X.BaseActivityCode.cs".
        /// </summary>
        internal static string GetBaseActivityCode(string baseName)
        {
            var bases = Assembly.GetCallingAssembly().GetManifestResourceNames()
                .Where(r => r.EndsWith(baseName))
                .ToList();

            if (bases.Count != 1)
            {
                throw new InvalidOperationException($"{nameof(ActivitiesGeneratorService)}.{nameof(GetBaseActivityCode)}: Base code activity class not found.");
            }

            using var streamReader = new StreamReader(Assembly.GetCallingAssembly().GetManifestResourceStream(bases.First()));

            return streamReader.ReadToEnd();
        }

        /// <summary>
        /// Each call creates a new loader; detection may run twice, and it reads the file each time
        /// the file exists.
        /// </summary>
        private IDocumentLoaderService GetDocumentLoader(string documentPath) =>
            GetWebServiceType(documentPath) == WebServiceType.Soap ? _soapDocumentLoaderFactory()
            : GetWebServiceType(documentPath) == WebServiceType.Postman ? _postmanDocumentLoaderFactory()
            : _swaggerDocumentLoaderFactory();

        private IDocumentLoaderService GetDocumentLoader(WebServiceType serviceType) =>
            serviceType == WebServiceType.Soap ? _soapDocumentLoaderFactory()
            : serviceType == WebServiceType.Postman ? _postmanDocumentLoaderFactory()
            : _swaggerDocumentLoaderFactory();

        /// <summary>
        /// Returns true only if the first non-whitespace character is '&lt;', and false for an
        /// empty or all-whitespace file; StreamReader consumes a byte-order mark first.
        /// </summary>
        private bool CheckPossibleXmlSyntax(string path)
        {
            char openingChar;
            using (var fs = _fileSystem.FileStream.New(path, FileMode.Open, FileAccess.Read))
            using (TextReader sr = new StreamReader(fs))
            {
                do { // Skip non-significant characters
                    var read = sr.Read();
                    if (read == -1)
                        return false;
                    openingChar = (char)read;
                } while (char.IsWhiteSpace(openingChar));
                if (openingChar == '<')
                    return true;
            }

            return false;
        }
    }
}
