/*
 * Generates C# source text for a public WorkflowRunnerService class with one method for each
 * workflow entry point. Each generated method passes its arguments to
 * _services.WorkflowInvocationService and turns the returned result dictionary into a typed return
 * value. GenerateCode drives the work: it sorts the workflows, gets method names from
 * CodeSourceParseUtil, builds each method in a parallel loop, then puts usings and members into a
 * compilation unit that carries an assembly-level WorkflowRunnerServiceAttribute. The parallel
 * loop only adds to concurrent bags, and GenerateCode sorts usings and methods by name afterwards.
 * The private helpers hold no state apart from the read-only default usings set.
 */
using System.Collections.Concurrent;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Shared;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils;

/// <summary>
/// Static generator: nothing is instantiated, and every helper returns a fresh Roslyn syntax node
/// that the caller puts into the tree.
/// </summary>
internal class CodedWorkflowInvokeExtensionUtilsV2
{
    /// <summary>
    /// These usings are always written at the top of the generated file by
    /// GetCompilationUnitSyntax, and GenerateCode drops them from the collected usings so they do
    /// not appear twice.
    /// </summary>
    private static readonly HashSet<string> _defaultUsings =
    [
        "System",
        "System.Collections.Generic",
        "System.Threading.Tasks",
        "UiPath.CodedWorkflows",
        "UiPath.CodedWorkflows.Interfaces",
        "UiPath.Activities.Contracts"
    ];

    /// <summary>
    /// Returns the whole generated file as formatted text. When hasAsyncInvokeWithAssemblyName is
    /// true, async invocations also get the trailing default and GetAssemblyName() arguments, which
    /// synchronous invocations always get.
    /// </summary>
    public static string GenerateCode(GenerateCodeOptions codeOptions, IWorkflowEntrypoint[] workflowsList, bool hasAsyncInvokeWithAssemblyName = false)
    {
        // The unit already holds the default usings and a using for the project namespace, which
        // is why the project name is filtered out of the collected usings below.
        var compilationUnit = GetCompilationUnitSyntax(codeOptions.ProjectName);
        List<IWorkflowEntrypoint> sortedWorkflows = [];
        // Orders by the length of the relative path, then by full path. For example, "Main.cs" (7
        // characters) comes before "Sub/Flow.cs" (11 characters). The sorted array is what
        // GetMethodsNames receives, so any name choice it makes sees this order.
        sortedWorkflows.AddRange(workflowsList.OrderBy(x => x.FilePath.MakeRelative(codeOptions.TargetDirectory).Length).ThenBy(e => e.FilePath));
        workflowsList = sortedWorkflows.ToArray();
        // Keyed by workflow instance and only read inside the parallel loop, so every workflow in
        // the array needs an entry or the lookup below throws.
        var wfDictionary = CodeSourceParseUtil.GetMethodsNames(workflowsList, codeOptions.TargetDirectory);
        var classDeclaration = CreateWorkflowsClass();
        // Concurrent bags are used because the Parallel.ForEach body adds from several threads;
        // their enumeration order is unspecified, so both bags are sorted before use.
        ConcurrentBag<MemberDeclarationSyntax> membersToAdd = [];
        ConcurrentBag<string> usingsToAdd = [];
        Parallel.ForEach(workflowsList, workflow =>
        {
            // Only coded entry-point workflows add usings. Their own class namespace is included
            // so the types named in their signatures can be found in the generated file.
            if (workflow is ICodedWorkflowWithEntryPoint entryPointWorkflow)
            {
                foreach (var @using in entryPointWorkflow.Usings)
                    usingsToAdd.Add(@using);

                usingsToAdd.Add(entryPointWorkflow.ClassNamespace);
            }

            var methodName = wfDictionary[workflow];
            // Out arguments come first, then in/out arguments; Union also drops any duplicate
            // entries. This order sets the order of the tuple elements.
            var retTypes = workflow.OutArgs.Union(workflow.InOutArgs).ToList();
            var inParametersWorkflows = GetInParametersWorkflows(workflow);
            // A Task-returning entry point makes the generated method async, returning Task or
            // Task<T>, and makes it await RunWorkflowAsync.
            var hasTaskReturnType = workflow is ICodedWorkflowWithEntryPoint { HasTaskReturnType: true };
            TypeSyntax returnType;
            // && binds tighter than ||, so this branch covers no outputs at all, or exactly one
            // output that is void or a Task. Both cases give void, or a bare Task when async.
            if (retTypes.Count == 0 || retTypes.Count == 1 && (retTypes.First().IsVoid() || retTypes.First().TypeName().IsTask()))
            {
                returnType = hasTaskReturnType
                    ? SyntaxFactory.ParseTypeName("Task")
                    : SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.VoidKeyword));
            }
            else if (retTypes.Count == 1)
            {
                // One real output value is returned as its own type. It is wrapped as Task<T> when
                // the method is async.
                var retType = retTypes[0].TypeName().ReturnOutputTypeSyntax();
                returnType = hasTaskReturnType
                    ? SyntaxFactory.GenericName(SyntaxFactory.Identifier("Task")).WithTypeArgumentList(SyntaxFactory.TypeArgumentList(SyntaxFactory.SingletonSeparatedList(retType)))
                    : retType;
            }
            else
            {
                // Several outputs become a named tuple. For example, out Int32 count plus in/out
                // String name gives (Int32 count, String name), or Task<(Int32 count, String
                // name)> when async.
                var tuple = SyntaxFactory.TupleType(SyntaxFactory.SeparatedList(retTypes.Select(arg => SyntaxFactory.TupleElement(arg.TypeName().ReturnOutputTypeSyntax(), SyntaxFactory.Identifier(arg.IdentifierName)))));
                returnType = hasTaskReturnType
                    ? SyntaxFactory.GenericName(SyntaxFactory.Identifier("Task")).WithTypeArgumentList(SyntaxFactory.TypeArgumentList(SyntaxFactory.SingletonSeparatedList<TypeSyntax>(tuple)))
                    : tuple;
            }

            var keyValuePairs = GetDictionaryInitializer(workflow);
            // Always the first statement of the body; it declares the local "result" that the
            // return statements below index into.
            var getRunWorkflowStatement = GetRunWorkflowStatement(workflow, codeOptions.TargetDirectory, keyValuePairs, hasTaskReturnType, hasAsyncInvokeWithAssemblyName);
            var block = SyntaxFactory.Block(getRunWorkflowStatement);
            // Same test as the single-value branch above, so a void or Task-only output adds no
            // return statement and the body is just the invocation. Otherwise the body returns
            // (T)result["identifier"].
            if (retTypes.Count == 1 && !retTypes.First().IsVoid() && !retTypes.First().TypeName().IsTask())
            {
                var identifier = retTypes[0].IdentifierName;
                var castType = retTypes[0].TypeName().ReturnOutputTypeSyntax();
                block = block.AddStatements(
                    SyntaxFactory.ReturnStatement(
                        SyntaxFactory.CastExpression(
                            castType,
                            SyntaxFactory.ElementAccessExpression(
                                    SyntaxFactory.IdentifierName("result"),
                                    SyntaxFactory.BracketedArgumentList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(SyntaxFactory.LiteralExpression(
                                        SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(identifier)))))))));
            }
            else if (retTypes.Count > 1)
            {
                // The tuple expression is filled in out-then-in/out order, which matches the
                // element order of the tuple type built from retTypes.
                var resultSetters = GetOutParametersWorkflows(workflow);
                block = block.AddStatements(SyntaxFactory.ReturnStatement(SyntaxFactory.TupleExpression(SyntaxFactory.SeparatedList<ArgumentSyntax>(resultSetters))));
            }

            // Leading trivia, so the doc comment is written directly above the method.
            var comment = GetComment(workflow, codeOptions.TargetDirectory);
            // The async modifier goes with hasTaskReturnType, just as the await in
            // GetRunWorkflowStatement does, so the two always match.
            MethodDeclarationSyntax methodDeclaration = SyntaxFactory.MethodDeclaration(returnType, methodName)
                .AddModifiers(hasTaskReturnType ? [SyntaxFactory.Token(SyntaxKind.PublicKeyword), SyntaxFactory.Token(SyntaxKind.AsyncKeyword)] : [SyntaxFactory.Token(SyntaxKind.PublicKeyword)])
                .WithParameterList(SyntaxFactory.ParameterList(SyntaxFactory.SeparatedList(inParametersWorkflows)))
                .WithBody(block)
                .WithLeadingTrivia(comment);

            membersToAdd.Add(methodDeclaration);
        });
        // Copied into a local so the filter lambda below captures it.
        var defaultUsings = _defaultUsings;

        // Removes empty names, default usings and the project namespace, removes duplicates across
        // workflows, and sorts by name. Each name is emitted as written through IdentifierName, so
        // a dotted namespace such as "A.B" appears as-is.
        var usingsSyntaxTree = usingsToAdd.Distinct().Where(u => !string.IsNullOrEmpty(u) && !defaultUsings.Contains(u) && u != codeOptions.ProjectName).Select(u => SyntaxFactory.UsingDirective(SyntaxFactory.IdentifierName(u))).OrderBy(u => u.Name.ToString()).ToArray();
        compilationUnit = compilationUnit.AddUsings(usingsSyntaxTree);

        // Sorting by method name undoes the unspecified bag order. Only methods are in the bag, so
        // the empty-string fallback key is never the deciding case.
        classDeclaration = classDeclaration.AddMembers(membersToAdd.OrderBy(m => (m as MethodDeclarationSyntax)?.Identifier.Text ?? string.Empty).ToArray());
        // The GetAssemblyName helper is added after the sorted workflow methods, so it always
        // comes last in the class.
        classDeclaration = classDeclaration.AddMembers(GetAssemblyNameMethod());
        var namespaceDeclaration = WrapWithNamespace(codeOptions.ProjectName, classDeclaration);
        compilationUnit = compilationUnit.AddMembers(namespaceDeclaration);
        // Formats the whole tree in one pass; indentation becomes four spaces for each level.
        var normalizedCompilationUnit = compilationUnit.NormalizeWhitespace();
        var code = normalizedCompilationUnit.ToFullString();
        // Joins any "? []" in the formatted text into "?[]". For example, "String? []" becomes
        // "String?[]".
        return code.Replace("? []", "?[]");
    }

    /// <summary>
    /// Uses the workflow's own summary, through DeclarationSyntaxUtils, when it has one that gives
    /// non-empty text. Otherwise it builds a default doc comment naming the relative path and
    /// describing the isolated parameter. The eight spaces after each line break match how deep
    /// members sit inside class and namespace after formatting.
    /// </summary>
    private static SyntaxTrivia GetComment(IWorkflowEntrypoint workflow, string targetDirectory)
    {
        if (workflow is ICodedWorkflowWithEntryPoint workflowOutput && !workflowOutput.Summary.IsNullOrEmpty())
        {
            var commentText = DeclarationSyntaxUtils.GetCommentForCodedEntrypoint(workflowOutput, targetDirectory);
            if (!commentText.IsNullOrEmpty())
            {
                return SyntaxFactory.Comment(commentText.ToString());
            }
        }

        var langRef =
            $"/// <summary>\r\n        /// Invokes the {workflow.FilePath.MakeRelative(targetDirectory)}\r\n        /// </summary>\r\n        /// <param name=\"isolated\">Indicates whether to isolate executions (run them within a different process)</param>";
        return SyntaxFactory.Comment(langRef);
    }

    /// <summary>
    /// Builds one tuple element argument, (TypeName)result["Identifier"]. The cast type comes from
    /// the raw type name through IdentifierName, not through ReturnOutputTypeSyntax as in the
    /// single-value return.
    /// </summary>
    private static ArgumentSyntax GetResultKeyPairSetter(ITypeInfo typeInfo)
    {
        var castArgumentType = SyntaxFactory.IdentifierName(typeInfo.TypeName());
        return SyntaxFactory.Argument(
            SyntaxFactory.CastExpression(
                    castArgumentType,
                    SyntaxFactory.ElementAccessExpression(
                            SyntaxFactory.IdentifierName("result"))
                        .WithArgumentList(
                            SyntaxFactory.BracketedArgumentList(
                                SyntaxFactory.SingletonSeparatedList(
                                    SyntaxFactory.Argument(SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression,
                                        SyntaxFactory.Literal(typeInfo.IdentifierName))))))));
    }

    /// <summary>
    /// Uses a block-scoped namespace holding the single generated class; the name is parsed, so
    /// dotted project names give nested name syntax.
    /// </summary>
    private static NamespaceDeclarationSyntax WrapWithNamespace(string namespaceName, ClassDeclarationSyntax classDeclaration)
    {
        return SyntaxFactory.NamespaceDeclaration(SyntaxFactory.ParseName(namespaceName))
            .AddMembers(classDeclaration);
    }

    /// <summary>
    /// Produces [assembly:
    /// WorkflowRunnerServiceAttribute(typeof(&lt;ns&gt;.WorkflowRunnerService))]. For example,
    /// project "MyProj" gives typeof(MyProj.WorkflowRunnerService). It then adds the default usings
    /// followed by using &lt;ns&gt;.
    /// </summary>
    private static CompilationUnitSyntax GetCompilationUnitSyntax(string namespaceName)
    {
        return SyntaxFactory
            .CompilationUnit()
            .WithAttributeLists(
                SyntaxFactory.SingletonList(
                    SyntaxFactory.AttributeList(
                            SyntaxFactory.SingletonSeparatedList(
                                SyntaxFactory.Attribute(SyntaxFactory.IdentifierName("WorkflowRunnerServiceAttribute"))
                                    .WithArgumentList(
                                        SyntaxFactory.AttributeArgumentList(
                                            SyntaxFactory.SingletonSeparatedList(
                                                SyntaxFactory.AttributeArgument(SyntaxFactory
                                                    .TypeOfExpression(SyntaxFactory.IdentifierName($"{namespaceName}.WorkflowRunnerService"))))))))
                        .WithTarget(SyntaxFactory.AttributeTargetSpecifier(SyntaxFactory.Token(SyntaxKind.AssemblyKeyword)))))
            .AddUsings(_defaultUsings.Select(x => SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(x))).ToArray())
            .AddUsings(
                SyntaxFactory.UsingDirective(
                    SyntaxFactory.ParseName(namespaceName)));
    }

    /// <summary>
    /// Builds "var result = _services.WorkflowInvocationService.RunWorkflow(...)" or its awaited
    /// RunWorkflowAsync form. The arguments are the path, an argument dictionary, default,
    /// isolated, and possibly default plus GetAssemblyName().
    /// </summary>
    private static LocalDeclarationStatementSyntax GetRunWorkflowStatement(IWorkflowEntrypoint workflow, string projectDirectory, List<ExpressionSyntax> keyValuePairs, bool isAsync = false, bool hasAsyncInvokeWithAssemblyName = false)
    {
        var initializer = SyntaxFactory
            .InitializerExpression(
                SyntaxKind.CollectionInitializerExpression,
                SyntaxFactory.SeparatedList(keyValuePairs));

        // The path is made relative to the project directory and written as a verbatim string, so
        // backslashes in Windows paths are not read as escapes.
        var workflowPath = workflow.FilePath.MakeRelative(projectDirectory, true);
        var workflowFileLiteral = $"@\"{workflowPath}\"";

        var methodName = isAsync
            ? "RunWorkflowAsync"
            : "RunWorkflow";
        // SeparatedList needs nodes and comma tokens to alternate, so every comma is added as an
        // explicit token. The "isolated" argument refers to the parameter that IsolatedInParameter
        // appends to every generated method.
        List<SyntaxNodeOrToken> arguments =
        [
            SyntaxFactory.Argument(SyntaxFactory.IdentifierName(workflowFileLiteral)), SyntaxFactory.Token(SyntaxKind.CommaToken),
            SyntaxFactory.Argument(SyntaxFactory
                .ObjectCreationExpression(
                    SyntaxFactory.GenericName("Dictionary")
                        .WithTypeArgumentList(
                            SyntaxFactory.TypeArgumentList(
                                SyntaxFactory.SeparatedList<TypeSyntax>(
                                    new SyntaxNodeOrToken[]
                                    {
                                        SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                        SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.ObjectKeyword))
                                    })))).WithInitializer(initializer)),
            SyntaxFactory.Token(SyntaxKind.CommaToken), SyntaxFactory.Argument(SyntaxFactory.LiteralExpression(SyntaxKind.DefaultLiteralExpression, SyntaxFactory.Token(SyntaxKind.DefaultKeyword))),
            SyntaxFactory.Token(SyntaxKind.CommaToken), SyntaxFactory.Argument(SyntaxFactory.IdentifierName("isolated"))
        ];

        // Synchronous calls always get the two extra arguments; async calls get them only when the
        // caller says RunWorkflowAsync accepts the assembly-name overload.
        if (!isAsync || hasAsyncInvokeWithAssemblyName)
        {
            arguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            arguments.Add(SyntaxFactory.Argument(SyntaxFactory.LiteralExpression(SyntaxKind.DefaultLiteralExpression, SyntaxFactory.Token(SyntaxKind.DefaultKeyword))));
            arguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            arguments.Add(SyntaxFactory.Argument(SyntaxFactory.InvocationExpression(SyntaxFactory.IdentifierName("GetAssemblyName"))));
        }

        InvocationExpressionSyntax invocationExpression = SyntaxFactory
            .InvocationExpression(
                SyntaxFactory.MemberAccessExpression(
                    SyntaxKind.SimpleMemberAccessExpression,
                    SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.IdentifierName("_services"), SyntaxFactory.IdentifierName("WorkflowInvocationService")),
                    SyntaxFactory.IdentifierName(methodName)))
            .WithArgumentList(
                SyntaxFactory.ArgumentList(
                    SyntaxFactory.SeparatedList<ArgumentSyntax>(arguments)));

        ExpressionSyntax invocationExpressionExpressionSyntax = invocationExpression;
        // The await is added only on the async path, which matches the async modifier GenerateCode
        // puts on the method.
        if (isAsync)
        {
            invocationExpressionExpressionSyntax = SyntaxFactory.AwaitExpression(invocationExpression);
        }

        // The var keyword is built as an identifier token with the contextual VarKeyword kind, so
        // it prints as "var".
        var declarationSyntax = SyntaxFactory.LocalDeclarationStatement(SyntaxFactory.VariableDeclaration(SyntaxFactory.IdentifierName(SyntaxFactory.Identifier(SyntaxFactory.TriviaList(), SyntaxKind.VarKeyword, "var", "var", SyntaxFactory.TriviaList())))
            .WithVariables(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.VariableDeclarator(SyntaxFactory.Identifier("result"))
                .WithInitializer(SyntaxFactory.EqualsValueClause(invocationExpressionExpressionSyntax)))));
        return declarationSyntax.NormalizeWhitespace();
    }

    /// <summary>
    /// Creates the public class with only the _services field and the constructor; GenerateCode
    /// adds the workflow methods and GetAssemblyName afterwards.
    /// </summary>
    private static ClassDeclarationSyntax CreateWorkflowsClass()
    {
        var classDeclaration = SyntaxFactory.ClassDeclaration("WorkflowRunnerService")
            .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword));
        var serviceDeclaration = ServicesField();
        var constructor = GetConstructor();
        return classDeclaration.AddMembers(serviceDeclaration, constructor);
    }

    /// <summary>
    /// The private readonly ICodedWorkflowServices field that every generated invocation and
    /// GetAssemblyName read through; the constructor assigns it.
    /// </summary>
    private static FieldDeclarationSyntax ServicesField()
    {
        return SyntaxFactory.FieldDeclaration(
                SyntaxFactory.VariableDeclaration(
                        SyntaxFactory.IdentifierName("ICodedWorkflowServices"))
                    .WithVariables(
                        SyntaxFactory.SingletonSeparatedList(
                            SyntaxFactory.VariableDeclarator(
                                SyntaxFactory.Identifier("_services")))))
            .WithModifiers(
                SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PrivateKeyword),
                    SyntaxFactory.Token(SyntaxKind.ReadOnlyKeyword)));
    }

    /// <summary>
    /// Builds one { "Name", identifier } entry for each input, taking in arguments then in/out
    /// arguments and skipping cancellation tokens. The key is the raw argument name, while the
    /// value uses GetValidParameterIdentifier so it refers to the parameter
    /// GetInParametersWorkflows declares.
    /// </summary>
    private static List<ExpressionSyntax> GetDictionaryInitializer(IWorkflowEntrypoint workflow)
    {
        var keyValuePairs = new List<ExpressionSyntax>();

        foreach (var arg in workflow.InArgs.Select(x => x.TypeInfo).Union(workflow.InOutArgs).Where(x => !x.TypeName().IsCancellationToken()))
        {
            var expressions = new List<ExpressionSyntax>()
            {
                SyntaxFactory.LiteralExpression(
                    SyntaxKind.StringLiteralExpression,
                    SyntaxFactory.Literal(arg.IdentifierName)),
                SyntaxFactory.IdentifierName(arg.GetValidParameterIdentifier())
            };
            keyValuePairs.Add(
                SyntaxFactory.InitializerExpression(
                    SyntaxKind.ComplexElementInitializerExpression,
                    SyntaxFactory.SeparatedList(expressions)));
        }

        return keyValuePairs;
    }

    /// <summary>
    /// Public constructor that takes ICodedWorkflowServices and stores it in _services.
    /// </summary>
    private static ConstructorDeclarationSyntax GetConstructor()
    {
        return SyntaxFactory.ConstructorDeclaration(
                SyntaxFactory.Identifier("WorkflowRunnerService"))
            .WithModifiers(
                SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
            .WithParameterList(
                SyntaxFactory.ParameterList(
                    SyntaxFactory.SingletonSeparatedList(
                        SyntaxFactory.Parameter(
                                SyntaxFactory.Identifier("services"))
                            .WithType(
                                SyntaxFactory.IdentifierName("ICodedWorkflowServices")))))
            .WithBody(
                SyntaxFactory.Block(
                    SyntaxFactory.SingletonList<StatementSyntax>(
                        SyntaxFactory.ExpressionStatement(
                            SyntaxFactory.AssignmentExpression(
                                SyntaxKind.SimpleAssignmentExpression,
                                SyntaxFactory.IdentifierName("_services"),
                                SyntaxFactory.IdentifierName("services"))))))
            .NormalizeWhitespace();
    }

    /// <summary>
    /// Builds the tuple arguments in the same out-then-in/out order as retTypes, with a comma token
    /// after each one. For two outputs, the list is [a, ',', b, ','] before trimming.
    /// </summary>
    private static List<SyntaxNodeOrToken> GetOutParametersWorkflows(IWorkflowEntrypoint workflow)
    {
        var resultSetters = new List<SyntaxNodeOrToken>();

        foreach (var arg in workflow.OutArgs)
        {
            var resultSetter = GetResultKeyPairSetter(arg);
            resultSetters.Add(resultSetter);
            resultSetters.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
        }

        foreach (var arg in workflow.InOutArgs)
        {
            var resultSetter = GetResultKeyPairSetter(arg);
            resultSetters.Add(resultSetter);
            resultSetters.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
        }

        // Remove the last comma if it exists
        if (resultSetters.Count > 0 && resultSetters[^1].IsKind(SyntaxKind.CommaToken))
        {
            // Trims the final comma so the list alternates node, comma, node as SeparatedList
            // needs.
            resultSetters.RemoveAt(resultSetters.Count - 1);
        }

        return resultSetters;
    }

    /// <summary>
    /// Generates a private GetAssemblyName() method. It resolves ILibraryAssemblyProvider from
    /// _services.Container and returns GetLibraryAssemblyName(GetType().Assembly), using the
    /// assembly that contains the generated class.
    /// </summary>
    private static MethodDeclarationSyntax GetAssemblyNameMethod()
    {
        var methodDeclaration = SyntaxFactory.MethodDeclaration(
                SyntaxFactory.PredefinedType(
                    SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                SyntaxFactory.Identifier("GetAssemblyName"))
            .WithModifiers(
                SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PrivateKeyword)))
            .WithBody(
                SyntaxFactory.Block(
                    SyntaxFactory.LocalDeclarationStatement(
                            SyntaxFactory.VariableDeclaration(
                                    SyntaxFactory.IdentifierName(
                                        SyntaxFactory.Identifier(
                                            SyntaxFactory.TriviaList(),
                                            SyntaxKind.VarKeyword,
                                            "var",
                                            "var",
                                            SyntaxFactory.TriviaList())))
                                .WithVariables(
                                    SyntaxFactory.SingletonSeparatedList(
                                        SyntaxFactory.VariableDeclarator(
                                                SyntaxFactory.Identifier("assemblyProvider"))
                                            .WithInitializer(
                                                SyntaxFactory.EqualsValueClause(
                                                    SyntaxFactory.InvocationExpression(
                                                        SyntaxFactory.MemberAccessExpression(
                                                            SyntaxKind.SimpleMemberAccessExpression,
                                                            SyntaxFactory.MemberAccessExpression(
                                                                SyntaxKind.SimpleMemberAccessExpression,
                                                                SyntaxFactory.IdentifierName(
                                                                    "_services"),
                                                                SyntaxFactory.IdentifierName("Container")),
                                                            SyntaxFactory.GenericName(
                                                                    SyntaxFactory.Identifier("Resolve"))
                                                                .WithTypeArgumentList(
                                                                    SyntaxFactory.TypeArgumentList(
                                                                        SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                                                            SyntaxFactory.IdentifierName("ILibraryAssemblyProvider"))))))))))),
                    SyntaxFactory.ReturnStatement(
                        SyntaxFactory.InvocationExpression(
                                SyntaxFactory.MemberAccessExpression(
                                    SyntaxKind.SimpleMemberAccessExpression,
                                    SyntaxFactory.IdentifierName("assemblyProvider"),
                                    SyntaxFactory.IdentifierName("GetLibraryAssemblyName")))
                            .WithArgumentList(
                                SyntaxFactory.ArgumentList(
                                    SyntaxFactory.SingletonSeparatedList(
                                        SyntaxFactory.Argument(
                                            SyntaxFactory.MemberAccessExpression(
                                                SyntaxKind.SimpleMemberAccessExpression,
                                                SyntaxFactory.InvocationExpression(
                                                    SyntaxFactory.IdentifierName(
                                                        "GetType")),
                                                SyntaxFactory.IdentifierName("Assembly")))))))));

        return methodDeclaration.NormalizeWhitespace();
    }

    /// <summary>
    /// Declares in arguments then in/out arguments; in/out types are wrapped as ArgumentInfo with a
    /// null second value. Cancellation tokens are skipped, matching GetDictionaryInitializer, so
    /// each dictionary entry has a matching parameter name.
    /// </summary>
    private static List<ParameterSyntax> GetInParametersWorkflows(IWorkflowEntrypoint workflow)
    {
        var parameters = workflow.InArgs
            .ToList()
            .Union(workflow.InOutArgs.Select(x => new ArgumentInfo(x, null)))
            .Where(x => !x.TypeInfo.TypeName().IsCancellationToken())
            .Select(arg =>
            {
                var param = SyntaxFactory
                    .Parameter(SyntaxFactory.Identifier(arg.TypeInfo.GetValidParameterIdentifier()))
                    .WithType(SyntaxFactory.ParseTypeName(arg.TypeInfo.TypeName()));

                // Default values are written only for workflows in .cs files that have a non-empty
                // default expression; the expression text is parsed as-is.
                if (workflow.FilePath.EndsWith(".cs") && !string.IsNullOrEmpty(arg.DefaultValueExpression))
                {
                    param = param.WithDefault(SyntaxFactory.EqualsValueClause(
                        SyntaxFactory.ParseExpression(arg.DefaultValueExpression)));
                }

                return param;
            })
            .ToList();
        // isolated is always the last parameter, after all workflow inputs.
        parameters.Add(IsolatedInParameter());
        return parameters;
    }

    /// <summary>
    /// An optional bool isolated parameter with default false, which every generated method passes
    /// straight to the invocation service.
    /// </summary>
    private static ParameterSyntax IsolatedInParameter()
    {
        return SyntaxFactory
            .Parameter(SyntaxFactory.Identifier("isolated"))
            .WithType(SyntaxFactory.ParseTypeName("System.Boolean"))
            .WithDefault(
                SyntaxFactory.EqualsValueClause(SyntaxFactory.LiteralExpression(SyntaxKind.FalseLiteralExpression)));
    }
}
