/*
 * Produces the text of a C# source file that declares a public partial CodedWorkflow class
 * deriving from CodedWorkflowBase, inside a namespace named after the project.
 * GenerateCodeAsyncInternal asks the services provider for service types, their namespaces and the
 * library runner types, then GenerateFile assembles a Roslyn compilation unit from small static
 * builders and prints it with normalized whitespace. The generated class holds private Lazy
 * fields, a constructor that fills them with factory lambdas, and protected properties that read
 * their Value or resolve a service from serviceContainer. Connections members appear only when the
 * connections flag is set, and library fields and constructor statements only when the
 * LibraryAsServiceV2 feature is on and libraries exist. Inputs are sorted first so the same
 * project yields the same text.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.CodedWorkflows.Utils;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;
/// <summary>
/// Supplies the output location and the source text for the generated services class; file writing
/// and the public generation entry point are inherited from BaseCodeGeneratorService.
/// </summary>
internal class CodeServicesGeneratorService : BaseCodeGeneratorService, ICodeServicesGeneratorService
{
    /// <summary>
    /// Source of the service types, their imports and the library runner types; it is queried once
    /// per generation against the project's assembly provider.
    /// </summary>
    private readonly ICodedWorkflowServicesProvider _codedWorkflowServicesProvider;

    /// <summary>
    /// Every dependency except the services provider is passed to the base class; the provider is
    /// kept for GenerateCodeAsyncInternal.
    /// </summary>
    public CodeServicesGeneratorService(IFileSystem fileSystem,
                                        ICodedWorkflowServicesProvider codedWorkflowServicesProvider,
                                        ICodedWorkflowFileSystemService codedWfSystem,
                                        ICodedWorkflowFileService codedWorkflowFileService,
                                        ICodedWorkflowDirectoryProviderService directoryProviderService) :
                                                            base(fileSystem, codedWfSystem, codedWorkflowFileService, directoryProviderService)
    {
        _codedWorkflowServicesProvider = codedWorkflowServicesProvider;
    }

    /// <summary>
    /// Output goes to the coded workflow services path that the directory provider computes for the
    /// given project directory.
    /// </summary>
    public override string GetOutputPath(string projectDirectory)
    {
        return _directoryProviderService.GetCodedWorkflowServicesPath(projectDirectory);
    }

    /// <summary>
    /// Runs synchronously and wraps the result in a completed task. Throws ArgumentNullException
    /// when no assembly provider is given, since both provider queries depend on it.
    /// </summary>
    protected override Task<string> GenerateCodeAsyncInternal(GenerateCodeOptions codeOptions)
    {
        if (codeOptions.ProjectAssemblyProvider == null)
        {
            throw new ArgumentNullException(nameof(codeOptions.ProjectAssemblyProvider));
        }

        // Keys of serviceTypes are split on dots and their last segment names the generated
        // property; the values are the types resolved at run time, and imports become using
        // directives.
        var (imports, serviceTypes) = _codedWorkflowServicesProvider.GetServicesTypesAndImports(codeOptions.ProjectAssemblyProvider) ;
        var librariesWithServices = _codedWorkflowServicesProvider.GetLibrariesWithServicesNames(codeOptions.ProjectAssemblyProvider);

        // The project name becomes the namespace and also qualifies WorkflowRunnerService; the
        // flag decides whether any connections members are emitted.
        return Task.FromResult(GenerateFile(codeOptions.ProjectName, imports, serviceTypes, librariesWithServices, codeOptions.ConnectionsOptions.IsConnectionsFlagEnabled));
    }

    private string GenerateFile(string projectName, IEnumerable<string> imports, IDictionary<string, Type> serviceTypes, IEnumerable<Type> librariesWithServices, bool isConnectionsFlagEnabled)
    {
        // Sorting imports and libraries by name keeps the generated text stable between runs, so
        // regenerating an unchanged project gives identical output; serviceTypes is ordered later
        // where it is consumed.
        imports = [.. imports.OrderBy(k => k)];
        librariesWithServices = [.. librariesWithServices.OrderBy(l => l.FullName)];

        var compilationUnit = SyntaxFactory.CompilationUnit();
        compilationUnit = AddUsings(compilationUnit, imports);

        // The constructor and properties are built before any field is added, but members are
        // inserted in a fixed order: runner Lazy field, optional connections field, library
        // fields, constructor, then properties.
        var codedWorkflowClass = GenerateClass();
        var members = GenerateMembers(serviceTypes, librariesWithServices, isConnectionsFlagEnabled, projectName).ToList();
        var ctor = GetConstructor(serviceTypes, librariesWithServices, isConnectionsFlagEnabled, projectName);
        codedWorkflowClass = codedWorkflowClass.AddMembers(GetWorkflowRunnerServiceLazyDeclaration(projectName));

        if (isConnectionsFlagEnabled)
        {
            codedWorkflowClass = codedWorkflowClass.AddMembers(GetConnectionManagerLazyDeclaration());
        }

        // Library fields are added under the same condition the constructor uses for their
        // initialization, so each _xLazy field the constructor assigns is declared.
        if (IsLibraryAsServiceAvailable(librariesWithServices))
        {
            var librariesFields = librariesWithServices.Select(l => LibraryServiceLazyDeclaration(l)).ToArray();
            codedWorkflowClass = codedWorkflowClass.AddMembers(librariesFields);
        }
        codedWorkflowClass = codedWorkflowClass.AddMembers(ctor);

        codedWorkflowClass = codedWorkflowClass.AddMembers(members.ToArray());

        // The namespace is the project name taken as one identifier, so a dotted project name such
        // as My.Project is printed as-is.
        compilationUnit = compilationUnit.AddMembers(SyntaxFactory.NamespaceDeclaration(SyntaxFactory.IdentifierName(projectName)).AddMembers(codedWorkflowClass));
        return compilationUnit.NormalizeWhitespace().ToFullString();
    }

    /// <summary>
    /// True only when the LibraryAsServiceV2 feature is on and at least one library type was found;
    /// with the feature off, libraries yield no fields or constructor statements.
    /// </summary>
    private static bool IsLibraryAsServiceAvailable(IEnumerable<Type> librariesAsServices)
    {
        if (CodedWorkflowsInformation.HasFeature("LibraryAsServiceV2") && librariesAsServices.Any())
            return true;

        return false;
    }

    /// <summary>
    /// Builds public CodedWorkflow() whose body runs in order: the discard statement referencing
    /// every service type, the workflow runner Lazy assignment, the connections Lazy assignment
    /// when enabled, and one Lazy assignment per library when library services are available.
    /// </summary>
    private static ConstructorDeclarationSyntax GetConstructor(IDictionary<string, Type> serviceTypes, IEnumerable<Type> librariesAsServices, bool isConnectionsFlagEnabled, string projectNamespace)
    {
        // Service type full names are sorted so the typeof list is stable; this statement is first
        // in the body and every later AddBodyStatements call appends after it.
        var ctor = SyntaxFactory.ConstructorDeclaration("CodedWorkflow")
                                             .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                                             .WithBody(SyntaxFactory.Block(ForceAssemblyLoads(serviceTypes.Select(t => t.Value.FullName).OrderBy(k => k))));
        ctor = AddWorkflowsInitialization(ctor, projectNamespace);
        if (isConnectionsFlagEnabled)
        {
            ctor = AddConnectionsInitialization(ctor);
        }
        if (IsLibraryAsServiceAvailable(librariesAsServices))
        {
            foreach (var libraryType in librariesAsServices)
            {
                ctor = ctor.AddBodyStatements(LibraryAsServiceInitialization(libraryType));
            }
        }
        return ctor;
    }

    /// <summary>
    /// Emits _workflowRunnerServiceLazy = new Lazy&lt;global::P.WorkflowRunnerService&gt;(() =&gt;
    /// new global::P.WorkflowRunnerService(this.services)); where P is the project namespace.
    /// Without the LibraryAsServiceV2 feature the argument is this.RunWorkflow instead; neither
    /// member is declared by this generator. The lambda defers creating the runner until workflows
    /// is first read.
    /// </summary>
    private static ConstructorDeclarationSyntax AddWorkflowsInitialization(ConstructorDeclarationSyntax constructor, string projectNamespace)
    {
        var parameterName = "RunWorkflow";
        if (CodedWorkflowsInformation.HasFeature("LibraryAsServiceV2"))
            parameterName = "services";

        var syntax = SyntaxFactory.ExpressionStatement(
                                       SyntaxFactory.AssignmentExpression(
                                           SyntaxKind.SimpleAssignmentExpression,
                                           SyntaxFactory.IdentifierName("_workflowRunnerServiceLazy"),
                                           SyntaxFactory.ObjectCreationExpression(
                                               SyntaxFactory.GenericName(
                                                   SyntaxFactory.Identifier("Lazy"))
                                               .WithTypeArgumentList(
                                                   SyntaxFactory.TypeArgumentList(
                                                       SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                                           SyntaxFactory.QualifiedName(
                                                               SyntaxFactory.AliasQualifiedName(
                                                                   SyntaxFactory.IdentifierName(
                                                                       SyntaxFactory.Token(SyntaxKind.GlobalKeyword)),
                                                                   SyntaxFactory.IdentifierName(
                                                                       projectNamespace)),
                                                               SyntaxFactory.IdentifierName("WorkflowRunnerService")))))
                                                       )
                                               .WithArgumentList(
                                                   SyntaxFactory.ArgumentList(
                                                       SyntaxFactory.SingletonSeparatedList(
                                                           SyntaxFactory.Argument(
                                                               SyntaxFactory.ParenthesizedLambdaExpression()
                                                               .WithExpressionBody(
                                                                   SyntaxFactory.ObjectCreationExpression(
                                                                       SyntaxFactory.QualifiedName(
                                                                           SyntaxFactory.AliasQualifiedName(
                                                                               SyntaxFactory.IdentifierName(
                                                                                   SyntaxFactory.Token(SyntaxKind.GlobalKeyword)),
                                                                                   SyntaxFactory.IdentifierName(projectNamespace)),
                                                                               SyntaxFactory.IdentifierName("WorkflowRunnerService")))
                                                                       .WithArgumentList(
                                                                           SyntaxFactory.ArgumentList(
                                                                               SyntaxFactory.SingletonSeparatedList(
                                                                                   SyntaxFactory.Argument(
                                                                                       SyntaxFactory.MemberAccessExpression(
                                                                                           SyntaxKind.SimpleMemberAccessExpression,
                                                                                           SyntaxFactory.ThisExpression(),
                                                                                           SyntaxFactory.IdentifierName(parameterName))
                                                                                       )))))))))));

        return constructor.AddBodyStatements(syntax);
    }

    private static ConstructorDeclarationSyntax AddConnectionsInitialization(ConstructorDeclarationSyntax constructor)
    {
        var pragmaWarningPrefix = SyntaxFactory.TriviaList(
            SyntaxFactory.Trivia(
                SyntaxFactory.PragmaWarningDirectiveTrivia(SyntaxFactory.Token(SyntaxKind.DisableKeyword), true)));

        var pragmaWarningSuffix = SyntaxFactory.TriviaList(
            SyntaxFactory.Trivia(
                SyntaxFactory.PragmaWarningDirectiveTrivia(SyntaxFactory.Token(SyntaxKind.RestoreKeyword), true)));

        var syntax = SyntaxFactory.ExpressionStatement(
            SyntaxFactory.AssignmentExpression(
                    SyntaxKind.SimpleAssignmentExpression,
                    SyntaxFactory.IdentifierName("_connectionsManagerLazy"),
                    SyntaxFactory.ObjectCreationExpression(
                        SyntaxFactory.GenericName(SyntaxFactory.Identifier("Lazy"))
                            .WithTypeArgumentList(
                                SyntaxFactory.TypeArgumentList(
                                    SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                        SyntaxFactory.IdentifierName("ConnectionsManager")))))
                        .WithArgumentList(
                            SyntaxFactory.ArgumentList(
                                SyntaxFactory.SingletonSeparatedList(
                                    SyntaxFactory.Argument(
                                        SyntaxFactory.ParenthesizedLambdaExpression()
                                            .WithExpressionBody(
                                                SyntaxFactory.ObjectCreationExpression(
                                                        SyntaxFactory.IdentifierName("ConnectionsManager"))
                                                    .WithArgumentList(
                                                        SyntaxFactory.ArgumentList(
                                                            SyntaxFactory.SingletonSeparatedList(
                                                                SyntaxFactory.Argument(
                                                                    SyntaxFactory.IdentifierName(
                                                                        "serviceContainer"))))))))))))
            .WithLeadingTrivia(pragmaWarningPrefix)
            .WithTrailingTrivia(pragmaWarningSuffix);

        return constructor.AddBodyStatements(syntax);
    }

    /// <summary>
    /// Returns properties in the order they appear in the class: workflows, connections when
    /// enabled, one property per service type sorted by key, then one per library in the already
    /// sorted library order.
    /// </summary>
    private static MemberDeclarationSyntax[] GenerateMembers(IDictionary<string, Type> types, IEnumerable<Type> librariesWithServices, bool isConnectionsFlagEnabled, string projectNamespace)
    {
        var members = new List<MemberDeclarationSyntax>();

        var servicePropertyDeclaration = CreateWorkflowRunnerServicePropertyDeclaration(projectNamespace);
        members.Add(servicePropertyDeclaration);
        if (isConnectionsFlagEnabled)
        {
            var propertyDeclaration = ConnectionsManagerPropertyDeclaration();
            members.Add(propertyDeclaration);
        }

        foreach (var type in types.OrderBy(m => m.Key))
        {
            var memberName = type.Key.Split('.').Last();
            if (memberName.StartsWith("I") && (memberName.Length == 1 || char.IsUpper(memberName[1])))
                memberName = memberName[1..];
            memberName = char.ToLower(memberName[0]) + memberName.Substring(1);

            // The property type is written from Type.ToString(), which for a non-generic type is
            // the namespace-qualified name, so it does not depend on the imports.
            var member = GenerateServiceLocatorProperty(type.Value.ToString(), memberName);
            members.Add(member);
        }

        foreach (var library in librariesWithServices)
        {
            var member = LibraryAsServicePropertyDeclaration(library);
            members.Add(member);
        }

        return members.ToArray();
    }

    /// <summary>
    /// Builds protected T name =&gt; _workflowRunnerServiceLazy.Value; with caller-chosen type and
    /// property names; GenerateMembers uses the single-argument overload instead.
    /// </summary>
    private static PropertyDeclarationSyntax CreateWorkflowRunnerServicePropertyDeclaration(string typeName, string serviceName)
    {
        var propertyDeclaration = SyntaxFactory.PropertyDeclaration(SyntaxFactory.IdentifierName(typeName),
                                                        SyntaxFactory.Identifier(serviceName))
                                    .WithModifiers(
                                        SyntaxFactory.TokenList(
                                            SyntaxFactory.Token(SyntaxKind.ProtectedKeyword)))
                                    .WithExpressionBody(
                                        SyntaxFactory.ArrowExpressionClause(
                                        SyntaxFactory.MemberAccessExpression(
                                            SyntaxKind.SimpleMemberAccessExpression,
                                            SyntaxFactory.IdentifierName("_workflowRunnerServiceLazy"),
                                            SyntaxFactory.IdentifierName("Value"))))
                                    .WithSemicolonToken(
                                    SyntaxFactory.Token(SyntaxKind.SemicolonToken));

        return propertyDeclaration.NormalizeWhitespace();
    }
    /// <summary>
    /// Builds protected global::P.WorkflowRunnerService workflows =&gt;
    /// _workflowRunnerServiceLazy.Value; the global:: alias makes lookup start at the global
    /// namespace, so a same-named nested namespace or type cannot capture the name.
    /// </summary>
    private static PropertyDeclarationSyntax CreateWorkflowRunnerServicePropertyDeclaration(string projectNamespace)
    {
        var aliasQualifiedName = SyntaxFactory.QualifiedName(
                                    SyntaxFactory.AliasQualifiedName(
                                            SyntaxFactory.IdentifierName(
                                            SyntaxFactory.Token(SyntaxKind.GlobalKeyword)),
                                            SyntaxFactory.IdentifierName(projectNamespace)),
                                            SyntaxFactory.IdentifierName("WorkflowRunnerService"));

        var propertyDeclaration = SyntaxFactory.PropertyDeclaration(aliasQualifiedName, SyntaxFactory.Identifier("workflows"))
                                    .WithModifiers(
                                        SyntaxFactory.TokenList(
                                            SyntaxFactory.Token(SyntaxKind.ProtectedKeyword)))
                                    .WithExpressionBody(
                                        SyntaxFactory.ArrowExpressionClause(
                                        SyntaxFactory.MemberAccessExpression(
                                            SyntaxKind.SimpleMemberAccessExpression,
                                            SyntaxFactory.IdentifierName("_workflowRunnerServiceLazy"),
                                            SyntaxFactory.IdentifierName("Value"))))
                                    .WithSemicolonToken(
                                    SyntaxFactory.Token(SyntaxKind.SemicolonToken));

        return propertyDeclaration.NormalizeWhitespace();
    }

    /// <summary>
    /// Builds protected ConnectionsManager connections =&gt; _connectionsManagerLazy.Value;
    /// ConnectionsManager is unqualified, so it has to resolve through the generated usings.
    /// </summary>
    private static PropertyDeclarationSyntax ConnectionsManagerPropertyDeclaration()
    {
        var propertyDeclaration = SyntaxFactory.PropertyDeclaration(SyntaxFactory.IdentifierName("ConnectionsManager"), "connections")
                                    .WithModifiers(
                                        SyntaxFactory.TokenList(
                                            SyntaxFactory.Token(SyntaxKind.ProtectedKeyword)))
                                    .WithExpressionBody(
                                        SyntaxFactory.ArrowExpressionClause(
                                        SyntaxFactory.MemberAccessExpression(
                                            SyntaxKind.SimpleMemberAccessExpression,
                                            SyntaxFactory.IdentifierName("_connectionsManagerLazy"),
                                            SyntaxFactory.IdentifierName("Value"))))
                                    .WithSemicolonToken(
                                    SyntaxFactory.Token(SyntaxKind.SemicolonToken));

        return propertyDeclaration.NormalizeWhitespace();
    }

    /// <summary>
    /// partial lets this generated part combine with other CodedWorkflow declarations in the same
    /// namespace; the base type name is also left unqualified.
    /// </summary>
    private static ClassDeclarationSyntax GenerateClass()
    {
        return SyntaxFactory.ClassDeclaration("CodedWorkflow")
           .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword), SyntaxFactory.Token(SyntaxKind.PartialKeyword))
           .AddBaseListTypes(SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName("CodedWorkflowBase")));
    }
    private static MemberDeclarationSyntax GenerateServiceLocatorProperty(string typeName, string memberName)
    {
        var expression = SyntaxFactory.ParseExpression($"serviceContainer.Resolve<{typeName}>();");
        var property = SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName(typeName), memberName)
                  .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.ProtectedKeyword)))
                  .WithAccessorList(SyntaxFactory.AccessorList(
                  SyntaxFactory.List(new[]
                  {
                    SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration)
                      .WithExpressionBody(SyntaxFactory.ArrowExpressionClause(expression))
                  })));

        var pragmaWarningPrefix = SyntaxFactory.TriviaList(
            SyntaxFactory.Trivia(
                SyntaxFactory.PragmaWarningDirectiveTrivia(SyntaxFactory.Token(SyntaxKind.DisableKeyword), true)));

        var pragmaWarningSuffix = SyntaxFactory.TriviaList(
            SyntaxFactory.Trivia(
                SyntaxFactory.PragmaWarningDirectiveTrivia(SyntaxFactory.Token(SyntaxKind.RestoreKeyword), true)));

        return property.WithLeadingTrivia(pragmaWarningPrefix).WithTrailingTrivia(pragmaWarningSuffix)!;
    }

    /// <summary>
    /// Builds _ = new System.Type[] { typeof(A), typeof(B) }; a discard assignment whose only
    /// effect is to make the compiled workflow reference each listed type and thereby its assembly.
    /// Each full name goes into typeof as a single identifier holding the dotted text. An empty
    /// list yields an empty initializer.
    /// </summary>
    private static ExpressionStatementSyntax ForceAssemblyLoads(IEnumerable<string> forceLoadTypes)
    {
        var forceLoadArgs = new List<SyntaxNodeOrToken>();
        // Items and commas alternate, as a separated list requires; for A and B the list becomes
        // typeof(A), comma, typeof(B), comma.
        foreach (var forceLoadType in forceLoadTypes)
        {
            forceLoadArgs.Add(SyntaxFactory.TypeOfExpression(SyntaxFactory.IdentifierName(forceLoadType)));
            forceLoadArgs.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
        }

        // Drops the comma after the last typeof so the list ends with an element; with no types
        // the list stays empty and this step is skipped.
        if (forceLoadArgs.Any() && forceLoadArgs.Last() == SyntaxFactory.Token(SyntaxKind.CommaToken))
            forceLoadArgs.RemoveAt(forceLoadArgs.Count - 1);

        return SyntaxFactory.ExpressionStatement(
                     SyntaxFactory.AssignmentExpression(
                     SyntaxKind.SimpleAssignmentExpression,
                     SyntaxFactory.IdentifierName(
                         SyntaxFactory.Identifier(
                             SyntaxFactory.TriviaList(),
                             SyntaxKind.UnderscoreToken,
                             "_",
                             "_",
                             SyntaxFactory.TriviaList())
                         ),
                         SyntaxFactory.ArrayCreationExpression(SyntaxFactory.ArrayType(
                                                                SyntaxFactory.ParseTypeName("System.Type")
                                                                )
                                                                .WithRankSpecifiers(
                                                                    SyntaxFactory.SingletonList(
                                                                        SyntaxFactory.ArrayRankSpecifier(
                                                                             SyntaxFactory.SingletonSeparatedList<ExpressionSyntax>(
                                                                                 SyntaxFactory.OmittedArraySizeExpression()
                                                                             )
                                                                     )
                                                                 )
                                                             )
                        ).WithInitializer(
                            SyntaxFactory.InitializerExpression(
                                                       SyntaxKind.ArrayInitializerExpression,
                                                       SyntaxFactory.SeparatedList<ExpressionSyntax>(forceLoadArgs))
                        )));
    }

    /// <summary>
    /// Emits one using directive per import plus System, needed for the unqualified Lazy, and
    /// UiPath.CodedWorkflows when absent, all sorted by name. Duplicates already present in imports
    /// are not removed.
    /// </summary>
    private static CompilationUnitSyntax AddUsings(CompilationUnitSyntax compilationUnit, IEnumerable<string> imports)
    {
        var allImports = new List<string>();
        allImports.AddRange(imports);

        if (!allImports.Contains("System"))
            allImports.Add("System");

        if (!imports.Contains("UiPath.CodedWorkflows"))
            allImports.Add("UiPath.CodedWorkflows");

        foreach (var importNs in allImports.OrderBy(n => n))
        {
            compilationUnit = compilationUnit.AddUsings(
                                    SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(importNs))
                                );
        }

        return compilationUnit;
    }

    /// <summary>
    /// Declares private Lazy&lt;ConnectionsManager&gt; _connectionsManagerLazy; assigned only in
    /// the constructor by AddConnectionsInitialization, and both are emitted under the same flag.
    /// </summary>
    private static FieldDeclarationSyntax GetConnectionManagerLazyDeclaration()
    {
        return SyntaxFactory.FieldDeclaration(
                            SyntaxFactory.VariableDeclaration(
                                SyntaxFactory.GenericName(
                                    SyntaxFactory.Identifier("Lazy"))
                                .WithTypeArgumentList(
                                    SyntaxFactory.TypeArgumentList(
                                        SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                            SyntaxFactory.IdentifierName("ConnectionsManager"))))
                            )
                            .WithVariables(
                                SyntaxFactory.SingletonSeparatedList(
                                    SyntaxFactory.VariableDeclarator("_connectionsManagerLazy"))))
                            .WithModifiers(
                                SyntaxFactory.TokenList(
                                    SyntaxFactory.Token(SyntaxKind.PrivateKeyword)))
                            .NormalizeWhitespace();
    }
    /// <summary>
    /// Declares the private Lazy field behind workflows, typed with the same
    /// global::P.WorkflowRunnerService name the constructor and property use, so all three must
    /// receive the same projectNamespace.
    /// </summary>
    private static FieldDeclarationSyntax GetWorkflowRunnerServiceLazyDeclaration(string projectNamespace)
    {
        return SyntaxFactory.FieldDeclaration(
                            SyntaxFactory.VariableDeclaration(
                                SyntaxFactory.GenericName(
                                    SyntaxFactory.Identifier("Lazy"))
                                .WithTypeArgumentList(
                                    SyntaxFactory.TypeArgumentList(
                                        SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                                           SyntaxFactory.QualifiedName(
                                                               SyntaxFactory.AliasQualifiedName(
                                                                   SyntaxFactory.IdentifierName(
                                                                       SyntaxFactory.Token(SyntaxKind.GlobalKeyword)),
                                                                   SyntaxFactory.IdentifierName(
                                                                       projectNamespace)),
                                                               SyntaxFactory.IdentifierName("WorkflowRunnerService")))
                                        )))
                            .WithVariables(
                                SyntaxFactory.SingletonSeparatedList(
                                    SyntaxFactory.VariableDeclarator("_workflowRunnerServiceLazy"))))
                            .WithModifiers(
                                SyntaxFactory.TokenList(
                                    SyntaxFactory.Token(SyntaxKind.PrivateKeyword)))
                            .NormalizeWhitespace();
    }
    /// <summary>
    /// Declares private Lazy&lt;global::N.T&gt; _{name}Lazy; for one library type; the field name
    /// matches the one LibraryAsServiceInitialization assigns and
    /// LibraryAsServicePropertyDeclaration reads, all derived through GetLibraryName.
    /// </summary>
    private static FieldDeclarationSyntax LibraryServiceLazyDeclaration(Type libraryType)
    {
        var libraryName = GetLibraryName(libraryType);
        var libraryTypeSyntax = CreateGlobalQualifiedName(libraryType.FullName);
        return SyntaxFactory.FieldDeclaration(
                                                SyntaxFactory.VariableDeclaration(
                                                    SyntaxFactory.GenericName(
                                                        SyntaxFactory.Identifier("Lazy"))
                                                    .WithTypeArgumentList(
                                                        SyntaxFactory.TypeArgumentList(
                                                            SyntaxFactory.SingletonSeparatedList(libraryTypeSyntax)))
                                                        )
                                                        .WithVariables(
                                                                SyntaxFactory.SingletonSeparatedList(
                                                        SyntaxFactory.VariableDeclarator($"_{libraryName}Lazy"))))
                                                .WithModifiers(
                                                    SyntaxFactory.TokenList(
                                                        SyntaxFactory.Token(SyntaxKind.PrivateKeyword)))
                                                .NormalizeWhitespace();
    }

    /// <summary>
    /// Emits _{name}Lazy = new Lazy&lt;global::N.T&gt;(() =&gt; new global::N.T(this.services)); so
    /// the library runner is built on first access to its property and receives the same services
    /// member the workflow runner gets in V2 mode.
    /// </summary>
    private static ExpressionStatementSyntax LibraryAsServiceInitialization(Type libraryType)
    {
        var libraryName = GetLibraryName(libraryType);
        var libraryTypeSyntax = CreateGlobalQualifiedName(libraryType.FullName);
        var syntax = SyntaxFactory.ExpressionStatement(
            SyntaxFactory.AssignmentExpression(
                    SyntaxKind.SimpleAssignmentExpression,
                    SyntaxFactory.IdentifierName($"_{libraryName}Lazy"),
                    SyntaxFactory.ObjectCreationExpression(
                        SyntaxFactory.GenericName(SyntaxFactory.Identifier("Lazy"))
                        .WithTypeArgumentList(
                            SyntaxFactory.TypeArgumentList(
                                SyntaxFactory.SingletonSeparatedList(libraryTypeSyntax))))
                        .WithArgumentList(
                            SyntaxFactory.ArgumentList(
                                SyntaxFactory.SingletonSeparatedList(
                                    SyntaxFactory.Argument(
                                        SyntaxFactory.ParenthesizedLambdaExpression()
                                        .WithExpressionBody(
                                            SyntaxFactory.ObjectCreationExpression(libraryTypeSyntax)
                                            .WithArgumentList(
                                                SyntaxFactory.ArgumentList(
                                                    SyntaxFactory.SingletonSeparatedList(
                                                        SyntaxFactory.Argument(
                                                            SyntaxFactory.MemberAccessExpression(
                                                              SyntaxKind.SimpleMemberAccessExpression,
                                                              SyntaxFactory.ThisExpression(),
                                                              SyntaxFactory.IdentifierName("services")))))))))))))
            .NormalizeWhitespace();

        return syntax;
    }

    /// <summary>
    /// Builds protected global::N.T name =&gt; _{name}Lazy.Value; exposing the library runner under
    /// the name GetLibraryName gives.
    /// </summary>
    private static PropertyDeclarationSyntax LibraryAsServicePropertyDeclaration(Type libraryType)
    {
        var libraryName = GetLibraryName(libraryType);
        var propertyDeclaration = SyntaxFactory.PropertyDeclaration(
            CreateGlobalQualifiedName(libraryType.FullName),
            SyntaxFactory.Identifier(libraryName))
                .WithModifiers(
                    SyntaxFactory.TokenList(
                        SyntaxFactory.Token(SyntaxKind.ProtectedKeyword)))
                .WithExpressionBody(
                    SyntaxFactory.ArrowExpressionClause(
                        SyntaxFactory.MemberAccessExpression(
                            SyntaxKind.SimpleMemberAccessExpression,
                            SyntaxFactory.IdentifierName($"_{libraryName}Lazy"),
                            SyntaxFactory.IdentifierName("Value"))))
                .WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken));

        return propertyDeclaration.NormalizeWhitespace();
    }

    /// <summary>
    /// Strips all dots and every WorkflowRunnerService occurrence from the full name, then
    /// lowercases the first character. Example: Acme.Invoices.WorkflowRunnerService gives
    /// AcmeInvoices, then acmeInvoices, so the field is _acmeInvoicesLazy. If the stripped name
    /// already starts lowercase, an underscore is prefixed instead: acme.Lib.WorkflowRunnerService
    /// gives _acmeLib and the field __acmeLibLazy.
    /// </summary>
    private static string GetLibraryName(Type libraryType)
    {
        var libraryName = libraryType.FullName.Replace(".", "").Replace("WorkflowRunnerService", "");

        // char.IsLower is false for uppercase letters, digits and underscores alike, so only a
        // leading lowercase letter takes the underscore branch; for the others ToLower leaves
        // non-letters unchanged.
        if (!char.IsLower(libraryName[0]))
            return $"{libraryName[0].ToString().ToLower()}{libraryName[1..]}";

        return $"_{libraryName}";
    }
    /// <summary>
    /// Splits a full type name at its last dot into a namespace part and a type part and builds
    /// global::Namespace.Type, keeping the namespace as one identifier with its dots. Example:
    /// Acme.Invoices.WorkflowRunnerService gives global::Acme.Invoices.WorkflowRunnerService. A
    /// name without dots is returned as a plain identifier without global::.
    /// </summary>
    private static TypeSyntax CreateGlobalQualifiedName(string typeName)
    {
        var typeParts = typeName.Split('.');
        if (typeParts.Length > 1)
        {
            var namespaceName = string.Join(".", typeParts.Take(typeParts.Length - 1));
            var typeNameOnly = typeParts.Last();

            return SyntaxFactory.QualifiedName(
                    SyntaxFactory.AliasQualifiedName(
                        SyntaxFactory.IdentifierName(SyntaxFactory.Token(SyntaxKind.GlobalKeyword)),
                        SyntaxFactory.IdentifierName(namespaceName)),
                    SyntaxFactory.IdentifierName(typeNameOnly));
        }

        return SyntaxFactory.IdentifierName(typeName);
    }
}
