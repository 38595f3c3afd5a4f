/*
 * Generates the C# source text of a public WorkflowRunnerService class with one method per
 * workflow, each calling the workflow file through a handler delegate passed to the class
 * constructor. GenerateCode sorts the workflows, starts from a fixed set of using directives,
 * merges in each entry-point workflow's own usings, and builds every method from the workflow's
 * in, out and in/out arguments. A generated method packs its inputs into a string-keyed
 * dictionary, calls the handler with the workflow's relative path, and reads outputs back from the
 * returned dictionary by argument name. The class is wrapped in a namespace named after the
 * project, and the whole unit is whitespace-normalized and returned as a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Simplification;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils
{
    /// <summary>
    /// Stateless helper: every member is static, and the only shared data is the read-only default
    /// using set, so concurrent GenerateCode calls share nothing mutable.
    /// </summary>
    internal class CodedWorkflowInvokeExtensionUtilsV1
    {
        /// <summary>
        /// Namespaces written into every generated file before any workflow-specific usings;
        /// because they are already in the compilation unit, a workflow that also lists one of them
        /// is skipped by the duplicate check in AddUsingsToCompilation.
        /// </summary>
        private static readonly HashSet<string> _defaultUsings = new HashSet<string>
        {
            "System",
            "System.Collections.Generic",
            "System.Threading.Tasks",
            "UiPath.CodedWorkflows",
            "UiPath.Activities.Contracts"
        };
        /// <summary>
        /// Builds the full source text in one pass. The caller supplies the target directory, used
        /// to relativize workflow paths, and the project name, used as the namespace. Methods
        /// appear in the class in sorted workflow order, and each method's signature is derived
        /// from the workflow's argument lists.
        /// </summary>
        public static string GenerateCode(GenerateCodeOptions codeOptions, IWorkflowEntrypoint[] workflowsList)
        {
            // Start from a unit holding only the default usings; each loop iteration replaces this
            // immutable syntax value with a copy that has more usings.
            var compilationUnit = GetCompilationUnitSyntax();

            var orderedList = new List<IWorkflowEntrypoint>();

            // Shorter relative paths come first, and ties are ordered by full path. For example,
            // Main.cs (7 characters relative) sorts before Sub\A.cs (8), and Sub\A.cs before
            // Sub\B.cs.
            orderedList.AddRange(workflowsList
                .OrderBy(x => x.FilePath.MakeRelative(codeOptions.TargetDirectory).Length)
                .ThenBy(e => e.FilePath));

            // The sorted array replaces the parameter, so both the method-name lookup and the
            // generation loop see the same order.
            workflowsList = orderedList.ToArray();

            // Maps each workflow object to the method name it gets in the generated class.
            var methodNamesDictionary = CodeSourceParseUtil.GetMethodsNames(workflowsList, codeOptions.TargetDirectory);

            var classDeclaration = CreateWorkflowsClass();

            foreach (var workflow in workflowsList)
            {
                if (workflow is ICodedWorkflowWithEntryPoint workflowWithEntryPoint)
                {
                    // Only workflows of the entry-point kind carry their own usings; null or empty
                    // entries are dropped before they reach ParseName.
                    compilationUnit = AddUsingsToCompilation(compilationUnit, workflowWithEntryPoint.Usings.Where(u => !string.IsNullOrEmpty(u)));
                }

                // The indexer assumes every workflow in the sorted list received a name from
                // GetMethodsNames.
                var methodName = methodNamesDictionary[workflow];

                // Both pure outputs and in/out arguments are returned to the caller. Union keeps
                // OutArgs first, then InOutArgs, and drops entries equal under the element type's
                // equality, so this order matches the tuple built by GetOutParametersWorkflows.
                var outArgs = workflow.OutArgs.Union(workflow.InOutArgs).ToList();

                // Inputs and in/out arguments become method parameters; cancellation tokens are
                // excluded here and in the dictionary initializer, so every dictionary entry
                // refers to an existing parameter.
                var methodParameters = GetInParametersWorkflows(workflow);
                TypeSyntax returnType;
                if (outArgs.Count == 1)
                {
                    returnType = outArgs[0].TypeName().ReturnOutputTypeSyntax();
                }
                else
                {
                    // Provisional tuple type with one element per output, named after the
                    // argument. The branches below overwrite it for zero outputs, and reuse it
                    // only when there are two or more.
                    returnType = SyntaxFactory.TupleType(
                        SyntaxFactory.SeparatedList(
                            from arg in outArgs
                            select SyntaxFactory.TupleElement(arg.TypeName().ReturnOutputTypeSyntax(), SyntaxFactory.Identifier(arg.IdentifierName))
                        )
                    );
                }

                // One { "name", name } entry per input, later placed in the dictionary passed to
                // the handler.
                var keyValuePairs = GetDictionaryInitializer(workflow);

                // Emits `var result = _runWorkflowHandler(...)`; every return statement added
                // below reads from this `result` dictionary.
                var runWorkflowStatement = GetRunWorkflowStatement(workflow, codeOptions.TargetDirectory, keyValuePairs);

                var methodBody = SyntaxFactory.Block(runWorkflowStatement);

                // With no outputs, or a single output that the extension checks report as void or
                // a Task type, the method returns void and `result` is left unread.
                if (outArgs.Count == 0 || outArgs.Count == 1 && (outArgs.First().IsVoid() || outArgs.First().TypeName().IsTask()))
                {
                    returnType = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.VoidKeyword));
                }
                else if (outArgs.Count == 1)
                {
                    // Single output: the method returns its value directly instead of a
                    // one-element tuple. An out argument `total` yields `return
                    // (T)result["total"];`, with T taken from ReturnOutputTypeSyntax.
                    var iden = outArgs[0].IdentifierName;
                    returnType = outArgs[0].TypeName().ReturnOutputTypeSyntax();
                    // The dictionary key is the argument's identifier, the same name the handler
                    // is expected to use for the output entry.
                    methodBody = methodBody.AddStatements(SyntaxFactory.ReturnStatement(SyntaxFactory.CastExpression(returnType,
                                            SyntaxFactory.ElementAccessExpression(SyntaxFactory.IdentifierName("result")).WithArgumentList(
                                            SyntaxFactory.BracketedArgumentList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(iden)))))))));
                }
                else
                {
                    // Two or more outputs: each tuple element is `(Type)result["name"]`, listed in
                    // the same OutArgs-then-InOutArgs order as the tuple return type.
                    var outParameters = GetOutParametersWorkflows(workflow);

                    methodBody = methodBody.AddStatements(SyntaxFactory.ReturnStatement(SyntaxFactory.TupleExpression(
                                          SyntaxFactory.SeparatedList<ArgumentSyntax>(outParameters))));
                }

                // Assembles the public method; the leading trivia places a summary doc comment
                // naming the workflow's relative path above it.
                var methodDeclaration = SyntaxFactory.MethodDeclaration(returnType, methodName)
                                .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                                .WithParameterList(SyntaxFactory.ParameterList(SyntaxFactory.SeparatedList(
                           methodParameters
                       )))
                                .WithBody(methodBody)
                                .WithLeadingTrivia(GetComment(workflow, codeOptions.TargetDirectory));

                classDeclaration = classDeclaration.AddMembers(methodDeclaration);
            }


            // The project name is parsed as a dotted name, so it must be a valid C# namespace for
            // the output to compile.
            var namespaceDeclaration = WrapWithNamespace(codeOptions.ProjectName, classDeclaration);


            compilationUnit = compilationUnit.AddMembers(namespaceDeclaration);

            // The final normalization reformats the whole tree, including pieces that were
            // normalized separately, and returns the text with trivia.
            return compilationUnit.NormalizeWhitespace().ToFullString();
        }

        /// <summary>
        /// Adds each using string at most once. A string recognized by GetStaticUsingTypeName
        /// becomes a `using static` directive on the returned type name; any other string is parsed
        /// as written.
        /// </summary>
        private static CompilationUnitSyntax AddUsingsToCompilation(CompilationUnitSyntax compilationUnit, IEnumerable<string> usings)
        {
            foreach (var usingStatement in usings)
            {
                // A null result marks a plain using; otherwise the returned name replaces the
                // original text.
                var staticTypeName = usingStatement.GetStaticUsingTypeName();
                var isStatic = staticTypeName != null;
                var trimmedUsingStatement = staticTypeName ?? usingStatement;

                UsingDirectiveSyntax usingDirective;

                // Static directives also carry the Simplifier annotation, so a later Roslyn
                // simplification pass can process them; plain directives get none.
                usingDirective = isStatic ?
                                    SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(trimmedUsingStatement))
                                                 .WithAdditionalAnnotations(Simplifier.Annotation).WithStaticKeyword(SyntaxFactory.Token(SyntaxKind.StaticKeyword)) :
                                    SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(trimmedUsingStatement));
                // Check for static and alias keyword in usings
                if (!compilationUnit.Usings.Any(existingUsing => existingUsing.StaticKeyword.IsKind(SyntaxKind.StaticKeyword) == isStatic && IsUsingEqual(existingUsing, trimmedUsingStatement)))
                {
                    // The check above treats a static and a plain directive for the same name as
                    // different, so both may be emitted.
                    compilationUnit = compilationUnit.AddUsings(usingDirective);
                }
            }

            return compilationUnit;
        }

        /// <summary>
        /// Matches an existing directive against a using string. An exact match on the directive's
        /// name counts; for a string containing '=', the trimmed text before the first '=' is also
        /// compared to that name. For example, "IO = System.IO" yields "IO" and matches a directive
        /// whose Name is IO.
        /// </summary>
        private static bool IsUsingEqual(UsingDirectiveSyntax syntax, string usingDirective)
        {
            if (syntax.Name.ToString() == usingDirective)
            {
                return true;
            }

            if (usingDirective.Contains('='))
            {
                string alias = usingDirective.Split('=').First().Trim();

                if (syntax.Name.ToString() == alias)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The embedded CRLF plus eight spaces indents the continuation lines of the summary to the
        /// method's depth inside namespace and class.
        /// </summary>
        private static SyntaxTrivia GetComment(IWorkflowEntrypoint workflow, string targetDirectory)
        {
            return SyntaxFactory.Comment("/// <summary>\r\n        /// Invokes the " + workflow.FilePath.MakeRelative(targetDirectory) + "\r\n        /// </summary>");
        }
        /// <summary>
        /// Produces one tuple argument of the form `(TypeName)result["Identifier"]`, with the cast
        /// type written as the raw type name text.
        /// </summary>
        private static ArgumentSyntax GetResultKeyPairSetter(ITypeInfo typeInfo)
        {
            return SyntaxFactory.Argument(SyntaxFactory.CastExpression(SyntaxFactory.IdentifierName(typeInfo.TypeName()), SyntaxFactory.ElementAccessExpression(SyntaxFactory.IdentifierName("result")).WithArgumentList(SyntaxFactory.BracketedArgumentList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(
                                                        SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(typeInfo.IdentifierName))))))));
        }

        /// <summary>
        /// Uses a block namespace that contains only the generated class.
        /// </summary>
        private static NamespaceDeclarationSyntax WrapWithNamespace(string namespaceName, ClassDeclarationSyntax classDeclaration)
        {
            return SyntaxFactory.NamespaceDeclaration(SyntaxFactory.ParseName(namespaceName))
                                .AddMembers(classDeclaration);
        }

        /// <summary>
        /// Creates an empty compilation unit holding one using directive per default namespace.
        /// </summary>
        private static CompilationUnitSyntax GetCompilationUnitSyntax()
        {
            return SyntaxFactory.CompilationUnit().AddUsings(_defaultUsings.Select(x => SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(x))).ToArray());
        }

        /// <summary>
        /// Builds `var result = _runWorkflowHandler(@"path", new Dictionary&lt;string, object&gt; {
        /// ... }, default, default, default);`. The five arguments fill the first five type
        /// arguments of the handler's Func type: string, dictionary, TimeSpan?, bool and
        /// InvokeTargetSession. `result` receives the returned IDictionary&lt;string, object&gt;.
        /// </summary>
        private static LocalDeclarationStatementSyntax GetRunWorkflowStatement(IWorkflowEntrypoint workflow, string projectDirectory, List<ExpressionSyntax> keyValuePairs)
        {

            // Each key-value element from GetDictionaryInitializer becomes one
            // collection-initializer entry; with no inputs the initializer is empty braces.
            var initializer = SyntaxFactory.InitializerExpression(SyntaxKind.CollectionInitializerExpression,
            SyntaxFactory.SeparatedList(keyValuePairs));
            // The path passed to the handler is relative to the project directory, so the
            // generated code does not embed the absolute location.
            var relativeFilePath = workflow.FilePath.MakeRelative(projectDirectory, true);

            // Wrapped as a verbatim string literal so backslashes in Windows paths are not read as
            // escapes. The text is inserted as a raw identifier token and is not parsed.
            var endpoint = $@"@""{relativeFilePath}""";
            // Generate code
            var runWorkflowStatement = SyntaxFactory.LocalDeclarationStatement(
                                          SyntaxFactory.VariableDeclaration(
                                            SyntaxFactory.IdentifierName(
                                              SyntaxFactory.Identifier(
                                                SyntaxFactory.TriviaList(),
                                                SyntaxKind.VarKeyword,
                                                @"var",
                                                @"var",
                                                SyntaxFactory.TriviaList())))
                                                .WithVariables(
                                                  SyntaxFactory.SingletonSeparatedList(
                                                    SyntaxFactory.VariableDeclarator(
                                                      SyntaxFactory.Identifier(@"result"))
                                                    .WithInitializer(
                                                      SyntaxFactory.EqualsValueClause(
                                                        SyntaxFactory.InvocationExpression(
                                                          SyntaxFactory.IdentifierName(@"_runWorkflowHandler"))
                                                        .WithArgumentList(
                                                          SyntaxFactory.ArgumentList(
                                                            SyntaxFactory.SeparatedList<ArgumentSyntax>(
                                                              new SyntaxNodeOrToken[]{

                                                                SyntaxFactory.Argument(
                                                                  SyntaxFactory.IdentifierName(endpoint)),
                                                                SyntaxFactory.Token(SyntaxKind.CommaToken),
                                                                SyntaxFactory.Argument(
                                                                  SyntaxFactory.ObjectCreationExpression(
                                                                    SyntaxFactory.GenericName(
                                                                      SyntaxFactory.Identifier(
                                                                        @"Dictionary"))
                                                                    .WithTypeArgumentList(
                                                                      SyntaxFactory.TypeArgumentList(
                                                                        SyntaxFactory.SeparatedList<TypeSyntax>(
                                                                          new SyntaxNodeOrToken[]{
                                                                            SyntaxFactory.PredefinedType(
                                                                              SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                                                            SyntaxFactory.Token(SyntaxKind.CommaToken),
                                                                            SyntaxFactory.PredefinedType(
                                                                              SyntaxFactory.Token(SyntaxKind.ObjectKeyword))}))))
                                                                        .WithInitializer(initializer)),

                                                                SyntaxFactory.Token(SyntaxKind.CommaToken),
                                                                SyntaxFactory.Argument(
                                                                  SyntaxFactory.LiteralExpression(SyntaxKind.DefaultLiteralExpression, SyntaxFactory.Token(SyntaxKind.DefaultKeyword))),

                                                                SyntaxFactory.Token(SyntaxKind.CommaToken),
                                                                SyntaxFactory.Argument(
                                                                  SyntaxFactory.LiteralExpression(SyntaxKind.DefaultLiteralExpression, SyntaxFactory.Token(SyntaxKind.DefaultKeyword))),

                                                                SyntaxFactory.Token(SyntaxKind.CommaToken),
                                                                SyntaxFactory.Argument(
                                                                  SyntaxFactory.LiteralExpression(SyntaxKind.DefaultLiteralExpression, SyntaxFactory.Token(SyntaxKind.DefaultKeyword)))


                                                              })))))))).NormalizeWhitespace(indentation: "    ", eol: "\r\n", elasticTrivia: false);
            // The statement was normalized with CRLF and four-space indentation when it was built.
            return runWorkflowStatement;
        }

        /// <summary>
        /// The class name must match the constructor identifier in GetConstructor, or the
        /// constructor would not compile as one.
        /// </summary>
        private static ClassDeclarationSyntax CreateWorkflowsClass()
        {
            var classDeclaration = SyntaxFactory.ClassDeclaration("WorkflowRunnerService")
                                          .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword));

            // Field and constructor come first, so the generated workflow methods follow them in
            // the class body.
            var field = RunHandlerFieldDeclarartion();
            var constructor = GetConstructor();


            classDeclaration = classDeclaration.AddMembers(field, constructor);
            return classDeclaration;
        }

        /// <summary>
        /// For each non-cancellation input, builds a complex element initializer such as `{
        /// "count", count }`. The key literal and the variable are the same identifier as the
        /// parameter from GetInParametersWorkflows.
        /// </summary>
        private static List<ExpressionSyntax> GetDictionaryInitializer(IWorkflowEntrypoint workflow)
        {

            List<ExpressionSyntax> kvpArgs = new List<ExpressionSyntax>();
            // InArgs are projected to their TypeInfo so they can be unioned with InOutArgs, which
            // are already of that type; duplicates are removed by Union.
            foreach (var inArg in workflow.InArgs.Select(x => x.TypeInfo).Union(workflow.InOutArgs).Where(x => !x.TypeName().IsCancellationToken()))
            {
                var innerExpressions = new List<ExpressionSyntax>
                {
                    SyntaxFactory.LiteralExpression(
                        SyntaxKind.StringLiteralExpression,
                        SyntaxFactory.Literal(inArg.IdentifierName)),
                    SyntaxFactory.IdentifierName(inArg.IdentifierName)
                };
                // A ComplexElementInitializerExpression is the `{ key, value }` form used by
                // Dictionary collection initializers.
                kvpArgs.Add(SyntaxFactory
                    .InitializerExpression(SyntaxKind.ComplexElementInitializerExpression, SyntaxFactory.SeparatedList(innerExpressions)));
            }

            return kvpArgs;
        }

        /// <summary>
        /// Declares `private readonly Func&lt;string, IDictionary&lt;string, object&gt;, TimeSpan?,
        /// bool, InvokeTargetSession, IDictionary&lt;string, object&gt;&gt; _runWorkflowHandler;`.
        /// GetConstructor repeats this exact type, and the generated calls rely on its parameter
        /// order.
        /// </summary>
        private static FieldDeclarationSyntax RunHandlerFieldDeclarartion()
        {
            // TimeSpan? is emitted as identifier text rather than a nullable type node; it prints
            // the same.
            return SyntaxFactory.FieldDeclaration(
              SyntaxFactory.VariableDeclaration(
                SyntaxFactory.GenericName(
                  SyntaxFactory.Identifier(@"Func"))
                .WithTypeArgumentList(
                  SyntaxFactory.TypeArgumentList(
                    SyntaxFactory.SeparatedList<TypeSyntax>(
                      new SyntaxNodeOrToken[]{
                        SyntaxFactory.PredefinedType(
                          SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                        SyntaxFactory.GenericName(
                          SyntaxFactory.Identifier(@"IDictionary"))
                        .WithTypeArgumentList(
                          SyntaxFactory.TypeArgumentList(
                            SyntaxFactory.SeparatedList<TypeSyntax>(
                              new SyntaxNodeOrToken[]{
                                SyntaxFactory.PredefinedType(
                                  SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                SyntaxFactory.Token(SyntaxKind.CommaToken),
                                SyntaxFactory.PredefinedType(
                                  SyntaxFactory.Token(SyntaxKind.ObjectKeyword))}))),
                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                          SyntaxFactory.IdentifierName(@"TimeSpan?"),
                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                        SyntaxFactory.PredefinedType(
                          SyntaxFactory.Token(SyntaxKind.BoolKeyword)),
                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                        SyntaxFactory.IdentifierName(@"InvokeTargetSession"),
                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                        SyntaxFactory.GenericName(
                          SyntaxFactory.Identifier(@"IDictionary"))
                        .WithTypeArgumentList(
                          SyntaxFactory.TypeArgumentList(
                            SyntaxFactory.SeparatedList<TypeSyntax>(
                              new SyntaxNodeOrToken[]{
                                SyntaxFactory.PredefinedType(
                                  SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                SyntaxFactory.Token(SyntaxKind.CommaToken),
                                SyntaxFactory.PredefinedType(
                                  SyntaxFactory.Token(SyntaxKind.ObjectKeyword))})))}))))
              .WithVariables(
                SyntaxFactory.SingletonSeparatedList(
                  SyntaxFactory.VariableDeclarator(
                    SyntaxFactory.Identifier(@"_runWorkflowHandler"))))).WithModifiers(
                SyntaxFactory.TokenList(
                new[]
                {
                  SyntaxFactory.Token(SyntaxKind.PrivateKeyword),
                  SyntaxFactory.Token(SyntaxKind.ReadOnlyKeyword)
                })).NormalizeWhitespace(indentation: "    ", eol: "\r\n", elasticTrivia: false);
        }

        /// <summary>
        /// Builds `public WorkflowRunnerService(Func&lt;...&gt; runWorkflowHandler) {
        /// _runWorkflowHandler = runWorkflowHandler; }`. The parameter type is written out
        /// separately and must stay identical to the field's Func type for the assignment to
        /// compile.
        /// </summary>
        private static ConstructorDeclarationSyntax GetConstructor()
        {
            // Create parameter
            var constructorDeclaration = SyntaxFactory.ConstructorDeclaration(SyntaxFactory.Identifier("WorkflowRunnerService")).WithModifiers(
              SyntaxFactory.TokenList(
                SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
            .WithParameterList(
              SyntaxFactory.ParameterList(
                SyntaxFactory.SingletonSeparatedList(
                  SyntaxFactory.Parameter(
                    SyntaxFactory.Identifier(@"runWorkflowHandler"))
                    .WithType(
                      SyntaxFactory.GenericName(
                        SyntaxFactory.Identifier(@"Func"))
                      .WithTypeArgumentList(
                        SyntaxFactory.TypeArgumentList(
                          SyntaxFactory.SeparatedList<TypeSyntax>(
                            new SyntaxNodeOrToken[]{
                              SyntaxFactory.PredefinedType(
                                SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                              SyntaxFactory.Token(SyntaxKind.CommaToken),
                              SyntaxFactory.GenericName(
                                SyntaxFactory.Identifier(@"IDictionary"))
                              .WithTypeArgumentList(
                                SyntaxFactory.TypeArgumentList(
                                  SyntaxFactory.SeparatedList<TypeSyntax>(
                                    new SyntaxNodeOrToken[]{
                                      SyntaxFactory.PredefinedType(
                                        SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                      SyntaxFactory.Token(SyntaxKind.CommaToken),
                                      SyntaxFactory.PredefinedType(
                                        SyntaxFactory.Token(SyntaxKind.ObjectKeyword))}))),
                              SyntaxFactory.Token(SyntaxKind.CommaToken),
                          SyntaxFactory.IdentifierName(@"TimeSpan?"),
                              SyntaxFactory.Token(SyntaxKind.CommaToken),
                              SyntaxFactory.PredefinedType(
                                SyntaxFactory.Token(SyntaxKind.BoolKeyword)),
                              SyntaxFactory.Token(SyntaxKind.CommaToken),
                              SyntaxFactory.IdentifierName(@"InvokeTargetSession"),
                              SyntaxFactory.Token(SyntaxKind.CommaToken),
                              SyntaxFactory.GenericName(
                                SyntaxFactory.Identifier(@"IDictionary"))
                              .WithTypeArgumentList(
                                SyntaxFactory.TypeArgumentList(
                                  SyntaxFactory.SeparatedList<TypeSyntax>(
                                    new SyntaxNodeOrToken[]{
                                      SyntaxFactory.PredefinedType(
                                        SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                      SyntaxFactory.Token(SyntaxKind.CommaToken),
                                      SyntaxFactory.PredefinedType(
                                        SyntaxFactory.Token(SyntaxKind.ObjectKeyword))})))})))))))
            // Create constructor body
            .WithBody(
              SyntaxFactory.Block(
                SyntaxFactory.SingletonList<StatementSyntax>(
                  SyntaxFactory.ExpressionStatement(
                    SyntaxFactory.AssignmentExpression(
                      SyntaxKind.SimpleAssignmentExpression,
                      SyntaxFactory.IdentifierName(@"_runWorkflowHandler"),
                      SyntaxFactory.IdentifierName(@"runWorkflowHandler"))))));

            // Normalized with the same CRLF and four-space settings as the field, so both members
            // format consistently before the final pass.
            return constructorDeclaration.NormalizeWhitespace(indentation: "    ", eol: "\r\n", elasticTrivia: false);
        }

        /// <summary>
        /// Returns alternating argument and comma tokens in the shape SeparatedList expects, one
        /// argument per out then in/out argument. It is called only when there are two or more
        /// outputs.
        /// </summary>
        private static List<SyntaxNodeOrToken> GetOutParametersWorkflows(IWorkflowEntrypoint workflow)
        {
            var outParameters = new List<SyntaxNodeOrToken>();

            // Out arguments come first, matching the element order of the tuple return type.
            foreach (var typeInfo in workflow.OutArgs)
            {
                var argument = GetResultKeyPairSetter(typeInfo);
                outParameters.Add(argument);
                outParameters.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            // In/out arguments follow. Their updated values are read back from `result` under the
            // same name used as input.
            foreach (var typeInfo in workflow.InOutArgs)
            {
                var argument = GetResultKeyPairSetter(typeInfo);
                outParameters.Add(argument);

                outParameters.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }
            // Remove the last comma
            if (outParameters.Count > 0 && outParameters[outParameters.Count - 1].IsKind(SyntaxKind.CommaToken))
            {
                // Every argument was followed by a comma, so the trailing one would leave a
                // dangling separator in the generated tuple.
                outParameters.RemoveAt(outParameters.Count - 1);
            }

            return outParameters;
        }

        /// <summary>
        /// Each InOut TypeInfo is wrapped in an ArgumentInfo with a null second value, so it can be
        /// unioned with InArgs. InArgs come first in the parameter list.
        /// </summary>
        private static List<ParameterSyntax> GetInParametersWorkflows(IWorkflowEntrypoint workflow)
        {
            // The parameter type is parsed from the argument's type name text and the parameter
            // name is its identifier. Cancellation tokens are dropped here, as in
            // GetDictionaryInitializer.
            return workflow.InArgs.Union(workflow.InOutArgs.Select(x => new ArgumentInfo(x, null)))
                                  .Where(x => !x.TypeInfo.TypeName().IsCancellationToken())
                                  .Select(arg => SyntaxFactory.Parameter(SyntaxFactory.Identifier(arg.TypeInfo.IdentifierName))
                              .WithType(SyntaxFactory.ParseTypeName(arg.TypeInfo.TypeName())))
                              .ToList();
        }
    }
}
