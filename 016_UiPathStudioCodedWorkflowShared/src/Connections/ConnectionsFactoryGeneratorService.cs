/*
 * Generates C# source for connection factory classes, plus a JSON bindings file, from the
 * connections a connection client lists for each connector. GenerateCodeAsyncInternal first checks
 * that an access token and resource URL are present. It then enumerates GenerateFactories, which
 * reads connection-type attributes from the project assemblies and has CreateFactoryClass build
 * one public class per type. That class gets a property and a constructor assignment for each
 * connection listed. CreateFactoryClass also records one binding entry per connection in
 * _codedConnectionsInfo, which is reset at the start of each generation and serialized once all
 * factories are built.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Newtonsoft.Json;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.CodedWorkflow.Shared.Connections.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Connections.Models;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.LocalizationResources;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.ActivitiesInformation.PackageBindings.Models;
using System.Diagnostics;
using UiPath.ConnectionClient;
using UiPath.CodedWorkflows;
using UiPath.CodedWorkflows.Connnections;
using UiPath.CodedWorkflows.Utils;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Services;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.ConnectionClient.Contracts;
using Resources = UiPath.Studio.CodedWorkflow.Shared.LocalizationResources.Resources;

namespace UiPath.Studio.CodedWorkflow.Shared.Connections
{
    internal class ConnectionsFactoryGeneratorService : BaseCodeGeneratorService, IConnectionsFactoryGeneratorService
    {
        /// <summary>
        /// Names both the generated constructor's parameter and the argument passed to every
        /// connection constructor, so the two always match; changing it renames both.
        /// </summary>
        private const string ResolverParameterName = "resolver";
        /// <summary>
        /// Binding entries keyed as ConnectionTypeName, a dot, then the generated member name, for
        /// the current generation only. It is instance state filled as a side effect of enumerating
        /// factories, so generations on one instance must not overlap.
        /// </summary>
        private Dictionary<string, PackageBindingsJsonModel> _codedConnectionsInfo;
        private readonly IOutputLoggerService _outputLoggerService;

        public ConnectionsFactoryGeneratorService(IFileSystem fileSystem, ICodedWorkflowFileSystemService codedWfFileSystem, ICodedWorkflowFileService codedWorkflowFileService, ICodedWorkflowDirectoryProviderService directoryProviderService, IOutputLoggerService outputLoggerService = null) : base(fileSystem, codedWfFileSystem, codedWorkflowFileService, directoryProviderService)
        {
            _outputLoggerService = outputLoggerService;
        }

        public override string GetOutputPath(string projectDirectory)
        {
            return _directoryProviderService.GetConnectionsFactoryPath(projectDirectory);
        }

        /// <summary>
        /// Returns the normalized source text. Example: project Demo with one connection type
        /// yields namespace Demo holding one factory class, preceded by using directives for
        /// UiPath.CodedWorkflows and System.
        /// </summary>
        protected override async Task<string> GenerateCodeAsyncInternal(GenerateCodeOptions codeOptions)
        {
            var compilationUnit = SyntaxFactory.CompilationUnit();

            var generatedNamespace = SyntaxFactory.NamespaceDeclaration(SyntaxFactory.IdentifierName(codeOptions.ProjectName));

            _codedConnectionsInfo = new Dictionary<string, PackageBindingsJsonModel>();

            IEnumerable<ClassDeclarationSyntax> connections;
            // When either the token or the resource URL is missing, no client is built. The result
            // is the namespace alone with no usings, and the bindings file is not written. The
            // token is tested first, so with both missing the Orchestrator message is chosen.
            if(codeOptions.ConnectionsOptions.AccessToken.IsNullOrEmpty() || codeOptions.ConnectionsOptions.ResourceUrl.IsNullOrEmpty())
            {
                // Both the trace line and the warning are emitted only when a logger was supplied.
                if (_outputLoggerService != null)
                {
                    var message = codeOptions.ConnectionsOptions.AccessToken.IsNullOrEmpty() ? Resources.CodedWorkflow_NoConnectionToOrchestrator : Resources.CodedWorkflow_NoConnectionToIntegrationService;
                    Trace.WriteLine(message);
                    _outputLoggerService.Log(new LogEventArgs(message, UiPath.Models.LogLevel.Warn));
                }
                return compilationUnit.AddMembers(generatedNamespace).NormalizeWhitespace().ToFullString();
            }
            else
            {
                // GenerateFactories is an iterator, so nothing in it runs until the loop below
                // enumerates it; the client calls and binding entries happen during that loop.
                connections = GenerateFactories(codeOptions);
            }
            if (connections != null)
            {
                foreach (var generatedClass in connections)
                {
                    // Null entries come from GenerateFactories when the Connections feature is off
                    // and are skipped, which leaves an empty namespace.
                    if (generatedClass != null)
                    {
                        generatedNamespace = generatedNamespace.AddMembers(generatedClass);
                    }
                }
            }

            compilationUnit = compilationUnit.AddMembers(generatedNamespace).AddUsings(
                SyntaxFactory.UsingDirective(SyntaxFactory.ParseName("UiPath.CodedWorkflows")),
                SyntaxFactory.UsingDirective(SyntaxFactory.ParseName("System"))
            );

            // Must follow the enumeration above, because CreateFactoryClass fills
            // _codedConnectionsInfo while the factories are enumerated; with no connections it
            // serializes an empty JSON object.
            CreateCodedBindingsFile(_codedConnectionsInfo, codeOptions.TargetDirectory);

            return compilationUnit.NormalizeWhitespace().ToFullString();
        }

        /// <summary>
        /// Yields one factory class per connection-type attribute found in the project assemblies,
        /// sharing a single connection client across them. Each CreateFactoryClass task is waited
        /// on through Result before the next one starts, so connectors are listed one at a time, in
        /// attribute order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<ClassDeclarationSyntax> GenerateFactories(GenerateCodeOptions codeOptions)
        {
            if (!CodedWorkflowsInformation.HasFeature("Connections"))
            {
                yield return null;
            }
            else
            {
                var connectionsTypes = GetConnectionsTypes(codeOptions.ProjectAssemblyProvider.Assemblies);
                // Built from the options' token and resource URL through the access provider,
                // which hands the same pair back for every scope.
                var connectionClient = new Lazy<IConnectionClient>(new ConnectionClientBuilder().Build(new CodedWorkflowsConnectionsAccessProvider(codeOptions.ConnectionsOptions)));
                foreach (var connectionType in connectionsTypes)
                {
                    yield return CreateFactoryClass(connectionClient, connectionType, codeOptions.TargetDirectory).Result;
                }
            }
        }

        /// <summary>
        /// Builds a public class named after the connection type plus Factory. Its constructor
        /// takes the resolver and assigns one property per connection listed for the connector.
        /// Example: type Mail with connections Sales and Support in folder Shared gives class
        /// MailFactory with members named from Shared_Sales and Shared_Support, each set to a new
        /// connection object built from its id and the resolver.
        /// </summary>
        private async Task<ClassDeclarationSyntax> CreateFactoryClass(Lazy<IConnectionClient> connectionClient, ConnectionInfo connectionInfo, string targetDirectory)
        {
            var classDeclaration = CreateClassDeclarationWithPrivateMembers(connectionInfo.ConnectionTypeName);
            var constructorDeclaration = CreateConstructorDeclaration(connectionInfo.ConnectionTypeName);

            try
            {
                var connectionsResult = await connectionClient.Value.ListConnectionsInFoldersAsync(connectionInfo.Connector);
                // Names are unique only within this class; other factory classes may reuse them,
                // and the type-name prefix of the binding key keeps their entries apart.
                var usedNames = new HashSet<string>();
                foreach (var connectionResult in connectionsResult)
                {
                    var baseName = GetConnectionName(connectionResult);
                    var connectionName = baseName;
                    // Duplicate base names get _2, _3 and so on, and the loop keeps counting if a
                    // suffixed name is also taken. Example: three connections whose base name is
                    // Shared_Box become Shared_Box, Shared_Box_2 and Shared_Box_3.
                    for (var i = 2; !usedNames.Add(connectionName); i++)
                    {
                        connectionName = baseName + "_" + i;
                    }
                    var connectionDeclaration = CreateConnectionDeclaration(connectionInfo.Type.FullName, connectionName);
                    var connectionInitialization = CreateConnectionInitialization(connectionInfo.Type.FullName, connectionName, connectionResult.Id);

                    classDeclaration = classDeclaration.AddMembers(
                        connectionDeclaration
                    );
                    constructorDeclaration = constructorDeclaration.AddBodyStatements(
                        connectionInitialization
                    );

                    // Add throws if the key already exists, which the catch below turns into a
                    // warning.
                    _codedConnectionsInfo.Add(connectionInfo.ConnectionTypeName + "." + connectionName, new PackageBindingsJsonModel
                    {
                        Id = connectionResult.Id,
                        Key = connectionResult.Id,
                        Resource = "Connection",
                        Value = new Dictionary<string, PackageBindingsPropertiesJsonModel>
                        {
                            { "ConnectionId", new PackageBindingsPropertiesJsonModel {
                                DefaultValue = connectionResult.Id,
                                IsExpression = false,
                                DisplayName = "Connection",
                                Description = "The connection to be used"
                        } } },
                        Metadata = new Dictionary<string, string>
                        {
                            { "Connector", connectionInfo.Connector },
                            { "ConnectionType", connectionInfo.ConnectionTypeName },
                            { "BindingsVersion", "2.1" }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Any failure while listing or recording ends the loop. Members added before it
                // stay, so the class may hold fewer connections than the connector has, or none.
                ex.Trace();
                _outputLoggerService?.Log(new LogEventArgs(ex.Message, UiPath.Models.LogLevel.Warn));
            }

            // The constructor is added last, after all properties, and even when listing failed,
            // so every factory still exposes the resolver constructor.
            classDeclaration = classDeclaration.AddMembers(
                constructorDeclaration
            );

            return classDeclaration;
        }

        /// <summary>
        /// Prefixes the connection name with My_Workspace for a personal-workspace folder,
        /// otherwise with the folder path, joined by an underscore. The joined text then goes
        /// through GenerateValidIdentifier to become a member name.
        /// </summary>
        private static string GetConnectionName(Connection connection)
        {
            var name = "";
            if (connection.Folder.PersonalWorkspace) {
                name += "My_Workspace";
            } else {
                name += connection.Folder.Path;
            }
            return CodeSourceParseUtil.GenerateValidIdentifier(name + "_" + connection.Name);
        }

        /// <summary>
        /// Reads every assembly-level CodedWorkflowsConnectionsAttribute from the given assemblies,
        /// in assembly order, and maps each one to a ConnectionInfo of connector, factory name and
        /// connection type. The list is built eagerly, so the assemblies are scanned once.
        /// </summary>
        private static IEnumerable<ConnectionInfo> GetConnectionsTypes(IEnumerable<Assembly> assemblies)
        {
            var codedWorkflowsConnectionsAttributes = assemblies.SelectMany(a => a.GetCustomAttributes<CodedWorkflowsConnectionsAttribute>()).Where(a => a != null);
            var result = new List<ConnectionInfo>();
            foreach (var codedWorkflowsConnectionsAttribute in codedWorkflowsConnectionsAttributes)
            {
                result.Add(new ConnectionInfo(codedWorkflowsConnectionsAttribute.Connector,
                                              codedWorkflowsConnectionsAttribute.ConnectionFactoryName,
                                              codedWorkflowsConnectionsAttribute.ConnectionType));
            }
            return result;
        }

        /// <summary>
        /// Builds the constructor statement that assigns the property a new connection object made
        /// from the id and the resolver. The id is emitted through SyntaxFactory.Literal, so its
        /// text is escaped as a C# string literal.
        /// </summary>
        private static ExpressionStatementSyntax CreateConnectionInitialization(string connectionType, string connectionName, string connectionId)
        {
            return SyntaxFactory.ExpressionStatement(
                 SyntaxFactory.AssignmentExpression(
                     SyntaxKind.SimpleAssignmentExpression,
                     SyntaxFactory.IdentifierName(connectionName),
                     SyntaxFactory.ObjectCreationExpression(
                         SyntaxFactory.IdentifierName(connectionType))
                     .WithArgumentList(
                         SyntaxFactory.ArgumentList(
                             SyntaxFactory.SeparatedList<ArgumentSyntax>(
                                 new SyntaxNodeOrToken[] {
                                     SyntaxFactory.Argument(
                                         SyntaxFactory.LiteralExpression(
                                             SyntaxKind.StringLiteralExpression,
                                             SyntaxFactory.Literal(connectionId)
                                         )
                                     ),
                                     SyntaxFactory.Token(
                                         SyntaxKind.CommaToken
                                     ),
                                     SyntaxFactory.Argument(
                                         SyntaxFactory.IdentifierName(ResolverParameterName)
                                     )
                                 }
                             )
                         )
                     )
                 )
             );
        }

        /// <summary>
        /// Builds a public auto-property with get and set whose type is the full name of the
        /// connection type, so the generated code does not depend on that namespace being imported.
        /// </summary>
        private static PropertyDeclarationSyntax CreateConnectionDeclaration(string connectionType, string connectionName)
        {
            return SyntaxFactory.PropertyDeclaration(
                SyntaxFactory.IdentifierName(connectionType), SyntaxFactory.Identifier(connectionName))
                    .WithModifiers(
                SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                .WithAccessorList(
                SyntaxFactory.AccessorList(
                    SyntaxFactory.List(
                    new[]
            {
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration)
                        .WithSemicolonToken(
                            SyntaxFactory.Token(
                                SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration)
                        .WithSemicolonToken(
                            SyntaxFactory.Token(
                                SyntaxKind.SemicolonToken)),
                            })))
                .NormalizeWhitespace();
        }


        /// <summary>
        /// The class and constructor names must match, so both append the same Factory suffix.
        /// </summary>
        private static ClassDeclarationSyntax CreateClassDeclarationWithPrivateMembers(string className)
        {
            return SyntaxFactory.ClassDeclaration($"{className}Factory")
                .WithModifiers(
                    SyntaxFactory.TokenList(
                        SyntaxFactory.Token(SyntaxKind.PublicKeyword)));
        }

        private static ConstructorDeclarationSyntax CreateConstructorDeclaration(string className)
        {
            return SyntaxFactory.ConstructorDeclaration(SyntaxFactory.Identifier($"{className}Factory")).WithModifiers(
                SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                ).WithParameterList(
                SyntaxFactory.ParameterList(
                    SyntaxFactory.SingletonSeparatedList<ParameterSyntax>(
                        SyntaxFactory.Parameter(SyntaxFactory.Identifier(ResolverParameterName))
                            .WithType(
                                SyntaxFactory.IdentifierName("ICodedWorkflowsServiceContainer")
                            )
                    )
                )
            )
            .WithBody(
                SyntaxFactory.Block()
            );
        }

        /// <summary>
        /// Writes the bindings as JSON to .project/CodedBindingsMetadata.json under the given
        /// directory, which the caller passes as the target directory.
        /// </summary>
        private void CreateCodedBindingsFile(Dictionary<string, PackageBindingsJsonModel> codedConnectionsInfo, string projectDirectory)
        {
            var projectContents = _fileSystem.Path.Combine(projectDirectory, ".project");
            var codedBindings = _fileSystem.Path.Combine(projectContents, "CodedBindingsMetadata.json");

            var bindingsJson = JsonConvert.SerializeObject(codedConnectionsInfo);

            _codedWorkflowFileService.WriteFile(codedBindings, bindingsJson);
        }
    }
}
