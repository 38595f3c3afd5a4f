/*
 * Builds, with Roslyn syntax factories, the C# source text of a public ConnectionsManager class
 * inside a namespace named after the project. The class always gets a public constructor taking an
 * ICodedWorkflowsServiceContainer named resolver. Factory members are added only when the access
 * token and resource URL are both non-empty and the Connections feature is reported present. In
 * that case each CodedWorkflowsConnectionsAttribute found on the project assemblies adds an
 * auto-property holding a factory and a constructor line that creates it from resolver.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UiPath.CodedWorkflows.Connnections;
using UiPath.CodedWorkflows.Utils;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Connections.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services;

namespace UiPath.Studio.CodedWorkflow.Shared.Connections;

internal class ConnectionsManagerGeneratorService : BaseCodeGeneratorService, IConnectionsManagerGeneratorService
{
    /// <summary>
    /// Serves as both the class name and the constructor name, so the two always match; a
    /// constructor whose name differs from its class would not compile.
    /// </summary>
    private readonly string _className = "ConnectionsManager";

    public ConnectionsManagerGeneratorService(
        IFileSystem fileSystem,
        ICodedWorkflowFileSystemService codedWfFileSystem,
        ICodedWorkflowFileService codedWorkflowFileService,
        ICodedWorkflowDirectoryProviderService directoryProviderService)
        : base(fileSystem, codedWfFileSystem, codedWorkflowFileService, directoryProviderService)
    {
    }

    /// <summary>
    /// Passes the project directory straight to the directory provider and returns its
    /// connections-manager path unchanged.
    /// </summary>
    public override string GetOutputPath(string projectDirectory)
    {
        return _directoryProviderService.GetConnectionsManagerPath(projectDirectory);
    }

    /// <summary>
    /// Builds the tree inside-out: constructor into class, class into namespace, namespace into
    /// compilation unit. Each With/Add call returns a new immutable node, so every result must be
    /// reassigned.
    /// </summary>
    protected override async Task<string> GenerateCodeAsyncInternal(GenerateCodeOptions codeOptions)
    {
        CompilationUnitSyntax compilationUnitSyntax = SyntaxFactory.CompilationUnit();
        NamespaceDeclarationSyntax namespaceDeclarationSyntax = SyntaxFactory.NamespaceDeclaration(SyntaxFactory.IdentifierName(codeOptions.ProjectName));
        ClassDeclarationSyntax classDeclaration = CreateConnectionManagerClassDeclaration();
        ConstructorDeclarationSyntax constructorDeclarationSyntax = CreateConstructorDeclaration();

        // Without both connection values no factories are emitted, but the class and constructor
        // are still generated.
        if (!codeOptions.ConnectionsOptions.AccessToken.IsNullOrEmpty() && !codeOptions.ConnectionsOptions.ResourceUrl.IsNullOrEmpty())
        {
            var(properties, initializations) = GetFactoryDeclarations(codeOptions.ProjectAssemblyProvider.Assemblies);
            constructorDeclarationSyntax = constructorDeclarationSyntax.AddBodyStatements(initializations.ToArray());
            classDeclaration = classDeclaration.AddMembers(properties.ToArray());
        }
        else
        {
            // Calling AddBodyStatements with no items still attaches an empty block, so the
            // constructor gets a body instead of ending with no body at all.
            constructorDeclarationSyntax = constructorDeclarationSyntax.AddBodyStatements();
        }

        // The constructor is added after the factory properties, so it follows them in the output.
        classDeclaration = classDeclaration.AddMembers(constructorDeclarationSyntax);

        namespaceDeclarationSyntax = namespaceDeclarationSyntax.AddMembers(classDeclaration);

        // Usings are printed before the namespace regardless of the order they are added here.
        compilationUnitSyntax = compilationUnitSyntax.AddMembers(namespaceDeclarationSyntax)
            .AddUsings(SyntaxFactory.UsingDirective(SyntaxFactory.ParseName("UiPath.CodedWorkflows")),
                SyntaxFactory.UsingDirective(SyntaxFactory.ParseName("System")));

        // Four-space indentation and CRLF line endings make the output text identical across runs
        // for the same inputs.
        return compilationUnitSyntax.NormalizeWhitespace(indentation: "    ", eol: "\r\n").ToFullString();
    }

    private ClassDeclarationSyntax CreateConnectionManagerClassDeclaration()
    {
        return SyntaxFactory.ClassDeclaration(_className)
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)));
    }
     /// <summary>
     /// The parameter name resolver must match the identifier used in CreateFactoryInitialization,
     /// or the generated assignments refer to an undefined name.
     /// </summary>
     private ConstructorDeclarationSyntax CreateConstructorDeclaration()
     {
         return SyntaxFactory.ConstructorDeclaration(SyntaxFactory.Identifier(_className))
             .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
             .WithParameterList(SyntaxFactory.ParameterList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Parameter(SyntaxFactory.Identifier("resolver")).WithType(SyntaxFactory.IdentifierName("ICodedWorkflowsServiceContainer")))));
     }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private (IEnumerable<PropertyDeclarationSyntax> Properties, IEnumerable<ExpressionStatementSyntax> Initalizations) GetFactoryDeclarations(IEnumerable<Assembly> assemblies)
    {
        // When the feature check fails, both sequences are empty, which gives the same output as
        // the branch with no connection values.
        if (!CodedWorkflowsInformation.HasFeature("Connections"))
        {
            return (Enumerable.Empty<PropertyDeclarationSyntax>(), Enumerable.Empty<ExpressionStatementSyntax>());
        }

        return GenerateFactories(assemblies);
    }

    private (IEnumerable<PropertyDeclarationSyntax> Properties, IEnumerable<ExpressionStatementSyntax> Assignments) GenerateFactories(IEnumerable<Assembly> assemblies)
    {
        // Reads assembly-level attributes from every provided assembly and drops nulls. Identical
        // ConnectionFactoryName values are not merged: each attribute yields its own property and
        // assignment.
        var attributes = assemblies.SelectMany(a => a.GetCustomAttributes<CodedWorkflowsConnectionsAttribute>()).Where(a => a is not null);
        List<PropertyDeclarationSyntax> properties = new List<PropertyDeclarationSyntax>();
        List<ExpressionStatementSyntax> assigments = new List<ExpressionStatementSyntax>();
        // Properties and assignments are appended in step, so position i in both lists refers to
        // the same factory.
        foreach (var item in attributes)
        {
            properties.Add(CreateFactoryDeclaration(item.ConnectionFactoryName));
            assigments.Add(CreateFactoryInitialization(item.ConnectionFactoryName));
        }

        return (properties, assigments);
    }

    /// <summary>
    /// For name "Orders" this produces public OrdersFactory Orders { get; set; }, using a type name
    /// made by appending the "Factory" suffix.
    /// </summary>
    private PropertyDeclarationSyntax CreateFactoryDeclaration(string name)
    {
        return SyntaxFactory.PropertyDeclaration(
            SyntaxFactory.IdentifierName(name + "Factory"),
            SyntaxFactory.Identifier(name))
            .WithModifiers(
                SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
            .WithAccessorList(
                SyntaxFactory.AccessorList(
                    SyntaxFactory.List(
                        new[]{
                                SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration)
                                    .WithSemicolonToken(
                                        SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                                SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration)
                                    .WithSemicolonToken(
                                        SyntaxFactory.Token(SyntaxKind.SemicolonToken))}))).NormalizeWhitespace(indentation: "    ", eol: "\r\n");
    }

    /// <summary>
    /// For name "Orders" this produces Orders = new OrdersFactory(resolver); which assigns the
    /// property declared by CreateFactoryDeclaration.
    /// </summary>
    private ExpressionStatementSyntax CreateFactoryInitialization(string name)
    {
        return SyntaxFactory.ExpressionStatement(
            SyntaxFactory.AssignmentExpression(
                SyntaxKind.SimpleAssignmentExpression,
                SyntaxFactory.IdentifierName(name),
                SyntaxFactory.ObjectCreationExpression(
                    SyntaxFactory.IdentifierName(name + "Factory"))
                .WithArgumentList(
                    SyntaxFactory.ArgumentList(
                        SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(SyntaxFactory.IdentifierName("resolver")))))));

    }
}
