/*
 * Maps a web service type to the assembly file names that generated code must reference, with
 * separate lists for the generated activities and for the generated client. Both lookups switch on
 * WebServiceType: Postman and Swagger return fixed arrays held in private get-only properties,
 * Soap throws NotImplementedException, and any other value gives an empty array. Each property
 * returns the same array instance on every call, and ServiceRegistry registers this class as a
 * singleton, so a caller that changes an element changes what every later caller receives.
 */
using System;
using System.Linq;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces;

namespace UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service
{
    public sealed class AssembliesReferenceProviderService : IAssembliesReferenceProviderService
    {
        /// <summary>
        /// Message thrown by the Soap branch of both lookups.
        /// </summary>
        private readonly string _netCoreNotSupportedExceptionMessage = "Soap Service is not implemented yet in the .NET Core Framework";
        /// <summary>
        /// Entries are file names without paths, so whatever resolves them decides where each is
        /// found; the shared-library entry is built from a loaded type's assembly name plus .dll,
        /// so it matches that assembly's real name.
        /// </summary>
        private string[] ActivitiesReferencedAssembliesPostman { get; } =
        {
                "netstandard.dll",
                "System.Runtime.dll",
                "System.Activities.dll",
                "System.ComponentModel.dll",
                "System.ComponentModel.Primitives.dll",
                "System.IO.FileSystem.dll",
                "System.Linq.Queryable.dll",
                "System.Activities.Metadata.dll",
                "System.Activities.Core.Presentation.dll",
                "System.Activities.Presentation.dll",
                "System.Activities.Presentation.Model.dll",
                "System.Xml.ReaderWriter.dll",
                "PresentationFramework.dll",
                "System.Xaml.dll",
                "PresentationCore.dll",
                "WindowsBase.dll",
                "Newtonsoft.Json.dll",
                typeof(UiPath.Shared.ExceptionMethods).Assembly.GetName().Name + ".dll", // UiPath.Shared (ex.Trace()), wherever it is built
                "System.Data.Common.dll",
                "System.Collections.dll",
                "System.ComponentModel.TypeConverter.dll",
                "System.Threading.Tasks.dll",
                "System.IO.FileSystem.dll",
                "System.Linq.Expressions.dll",
                "System.Runtime.Extensions.dll",
                "System.Linq.dll",
                "System.Diagnostics.Process.dll",
                "System.ObjectModel.dll",
                "Microsoft.CSharp.dll"
            };

        /// <summary>
        /// Postman clients get no extra references, so
        /// GetClientReferencedAssemblies(WebServiceType.Postman) returns this zero-length array.
        /// </summary>
        private string[] ClientReferencedAssembliesPostman { get; } =
        {
        };

        private string[] ActivitiesReferencedAssembliesSwagger { get; } =
        {
                "System.ServiceModel.Primitives.dll",
                "System.ComponentModel.Primitives.dll",
                "System.Data.Common.dll",
                "System.Activities.dll",
                "System.Net.Http.dll",
                "netstandard.dll",
                "System.Runtime.dll",
                "Microsoft.CSharp.dll"
            };

        /// <summary>
        /// Client list for Swagger, kept apart from the activity list above because the two lookups
        /// are asked separately.
        /// </summary>
        private string[] ClientReferencedAssembliesSwagger { get; } =
        {
                "netstandard.dll",
                "System.Runtime.dll",
                "System.Runtime.Serialization.Primitives.dll",
                "System.Runtime.Extensions.dll",
                "System.Runtime.InteropServices.dll",
                "Microsoft.CSharp.dll",
                "System.Net.Http.dll",
                "Newtonsoft.Json.dll",
                "System.ComponentModel.Annotations.dll",
                "System.Xml.ReaderWriter.dll",
                "System.Linq.dll",
                "System.CodeDom.dll",
                "System.Diagnostics.Tools.dll",
                "System.Collections.dll",
                "System.Net.Primitives.dll",
                "System.ObjectModel.dll",
                "System.ComponentModel.TypeConverter.dll",
                "System.Diagnostics.TraceSource.dll",
                "System.Linq.Expressions.dll",
                "System.Security.Cryptography.dll",
                "System.Security.Cryptography.X509Certificates.dll",
                "System.Collections.NonGeneric.dll",
                "System.IO.FileSystem.dll",
                "UiPath.Workflow.dll",
                "PresentationFramework.dll",
                "System.Threading.Tasks.dll"
            };

        /// <summary>
        /// Example: Swagger gives the eight-name array above, Soap throws before anything is
        /// returned, and a value outside the three named cases, such as a cast integer, gives
        /// Array.Empty&lt;string&gt;(), one cached zero-length array.
        /// </summary>
        public string[] GetActivitiesReferencedAssemblies(WebServiceType webServiceActivityType) =>
            webServiceActivityType switch
            {
                WebServiceType.Postman => ActivitiesReferencedAssembliesPostman,
                WebServiceType.Soap => throw new NotImplementedException(_netCoreNotSupportedExceptionMessage),
                WebServiceType.Swagger => ActivitiesReferencedAssembliesSwagger,
                _ => Array.Empty<string>(),
            };

        /// <summary>
        /// Mirrors the activity lookup case for case, so a new WebServiceType needs a branch in
        /// both; Postman here returns its own empty array, not Array.Empty.
        /// </summary>
        public string[] GetClientReferencedAssemblies(WebServiceType webServiceActivityType) =>
            webServiceActivityType switch
            {
                WebServiceType.Postman => ClientReferencedAssembliesPostman,
                WebServiceType.Soap => throw new NotImplementedException(_netCoreNotSupportedExceptionMessage),
                WebServiceType.Swagger => ClientReferencedAssembliesSwagger,
                _ => Array.Empty<string>(),
        };
    }
}
