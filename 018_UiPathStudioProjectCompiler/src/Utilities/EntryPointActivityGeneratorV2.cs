/*
 * Builds, as C# source text, a pair of activity classes that let a workflow host run a coded
 * workflow's entry method. A public parent class derived from System.Activities.Activity declares
 * one argument property per workflow argument. Its Implementation delegate creates an internal
 * child class whose properties are bound by name to the parent's. The child derives from
 * AsyncTaskCodedWorkflowActivity. Its ExecuteAsync reads the input arguments, creates and
 * initializes the workflow object, runs the entry method between before and after hooks with
 * exception handling, and returns a callback that writes the outputs back. Every builder takes an
 * immutable Roslyn node and returns a new one, so each result must be reassigned or the added part
 * is lost.
 */
namespace UiPath.Studio.ProjectCompiler.Utilities
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.CodeAnalysis;
    using Microsoft.CodeAnalysis.CSharp;
    using Microsoft.CodeAnalysis.CSharp.Syntax;
    using Microsoft.CodeAnalysis.Formatting;
    using Microsoft.CodeAnalysis.Simplification;
    using UiPath.Project;
    using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
    using UiPath.Studio.CodedWorkflow.Shared.Utils;

    /// <summary>
    /// Holds the workflow description, the parent class name and the project, all fixed at
    /// construction. No field changes afterwards, so each call to Generate rebuilds the same tree
    /// from scratch.
    /// </summary>
    internal class EntryPointActivityGeneratorV2
    {
        /// <summary>
        /// Source of every argument list, the entry method name, the workflow class and namespace,
        /// its usings and its file path.
        /// </summary>
        private readonly ICodedWorkflowWithEntryPoint _codedWf;
        /// <summary>
        /// Name of the public parent class; the child class takes this name plus Child, so Sum
        /// gives SumChild.
        /// </summary>
        private readonly string _outClassName;
        /// <summary>
        /// Supplies the project name and directory, used to form the namespace and the relative
        /// file path passed to the before and after hooks.
        /// </summary>
        private readonly IWorkflowProject _project;

        /// <summary>
        /// Stores the inputs without checking them, so a null argument surfaces only when Generate
        /// reads it.
        /// </summary>
        public EntryPointActivityGeneratorV2(ICodedWorkflowWithEntryPoint codedWf, string outClassName, IWorkflowProject project)
        {
            _codedWf = codedWf;
            _outClassName = outClassName;
            _project = project;
        }

        /// <summary>
        /// Returns the full text including trivia, so the spacing laid down by NormalizeWhitespace
        /// in GenerateEntryPointInternal is kept in the output.
        /// </summary>
        public string Generate()
        {
            var generated = GenerateEntryPointInternal(_codedWf, _outClassName);
            return generated.ToFullString();
        }

        /// <summary>
        /// Assembles the compilation unit: usings first, then one namespace holding the parent
        /// class followed by the child class. The child name is worked out once here and handed to
        /// both builders, because the parent's Implementation must construct exactly that class.
        /// </summary>
        private CompilationUnitSyntax GenerateEntryPointInternal(ICodedWorkflowWithEntryPoint codedWf, string outClassname)
        {
            var childClassName = GetChildActivityName(outClassname);

            // Starts from an empty unit; AddUsings merges the workflow's own usings with the fixed
            // ones the generated statements rely on.
            var compilationUnit = AddUsings(SyntaxFactory.CompilationUnit(), codedWf.Usings);

            var parentActivityClass = GenerateParentActivityClass(outClassname, childClassName, codedWf);
            var childActivityClass = GenerateChildActivityClass(childClassName, codedWf);

            // The namespace name is derived from the project name together with the workflow
            // file's path relative to the project directory.
            var relativePath = Path.GetRelativePath(_project.ProjectDirectory, codedWf.FilePath);
            // NormalizeWhitespace over the whole unit lays out all spacing at the end, so none of
            // the builders below add trivia of their own.
            return compilationUnit.AddMembers(
                SyntaxFactory.NamespaceDeclaration(SyntaxFactory.IdentifierName(CodeSourceParseUtil.GenerateValidNamespace(_project.Name, relativePath))).AddMembers(
                        parentActivityClass,
                        childActivityClass))
                    .NormalizeWhitespace();
        }

        /// <summary>
        /// Builds the internal child class: argument properties, a constructor setting DisplayName,
        /// and an ExecuteAsync override. The four body steps below append statements in the order
        /// they will run, and that order matters. The var_ locals must exist before the entry call
        /// uses them, and codedWorkflow must be declared and initialized before the run statement
        /// refers to it.
        /// </summary>
        private ClassDeclarationSyntax GenerateChildActivityClass(string outClassName, ICodedWorkflowWithEntryPoint codedWf)
        {
            // Properties are added first so the child carries the same In, Out and InOut names
            // that the parent assigns in its object initializer.
            var childClassDeclaration = AddClassProperties(SyntaxFactory.ClassDeclaration(outClassName)
                .AddModifiers(SyntaxFactory.Token(SyntaxKind.InternalKeyword))
                .AddBaseListTypes(SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName("UiPath.CodedWorkflows.AsyncTaskCodedWorkflowActivity"))), outClassName, codedWf).AddMembers(GenerateConstructorDeclaration(outClassName, codedWf));
            // The method starts with an empty body; each following step appends to its end.
            var executeMethod = CreateExecuteMethod();

            // Reads the arguments first, so the var_ locals exist before the entry call built
            // later refers to them.
            executeMethod = PopulateParameters(codedWf, executeMethod);
            // Declares codedWorkflow, which the initialize call, the entry call and both hooks all
            // use.
            executeMethod = AddDeclareWorkflow(executeMethod, codedWf);
            // Initialize takes codedWorkflow and context, so it must follow the declaration and
            // precede the run.
            executeMethod = AddInitializeWorkflow(executeMethod);
            // Appends the awaited run and the final return, so this step must stay last.
            executeMethod = PopulateExecuteMethod(codedWf, executeMethod);

            // ExecuteAsync is added after the constructor, so the child lists properties, then
            // constructor, then ExecuteAsync.
            return childClassDeclaration.AddMembers(executeMethod);
        }

        /// <summary>
        /// Appends one statement per entry-point argument, in OrderedEntryPointArgs order, of the
        /// form var var_Name = Name.Get(context);. For arguments a and b this yields var var_a =
        /// a.Get(context); then var var_b = b.Get(context);. Each value is therefore read from the
        /// activity context once, before the workflow runs. With no entry-point arguments nothing
        /// is appended.
        /// </summary>
        private static MethodDeclarationSyntax PopulateParameters(ICodedWorkflowWithEntryPoint codedWf, MethodDeclarationSyntax executeMethod)
        {
            // Extract local args from AsyncCodeActivityContext
            foreach (var member in codedWf.OrderedEntryPointArgs.Select(a => a.Name))
            {
                // The var type is built as a contextual-keyword identifier token; it prints the
                // same as the plain var name used in AddDeclareWorkflow.
                var variableForContextArgument = SyntaxFactory.LocalDeclarationStatement(SyntaxFactory.VariableDeclaration(
                    SyntaxFactory.IdentifierName(SyntaxFactory.Identifier(
                        SyntaxFactory.TriviaList(), SyntaxKind.VarKeyword, "var", "var", SyntaxFactory.TriviaList())))
                    .WithVariables(SyntaxFactory.SingletonSeparatedList(
                        SyntaxFactory.VariableDeclarator(SyntaxFactory.Identifier("var_" + member))
                            .WithInitializer(
                                SyntaxFactory.EqualsValueClause(
                                    SyntaxFactory.InvocationExpression(SyntaxFactory.MemberAccessExpression(
                                        SyntaxKind.SimpleMemberAccessExpression,
                                        SyntaxFactory.IdentifierName(member),
                                            SyntaxFactory
                                                .IdentifierName("Get")))
                                        .WithArgumentList(
                                            SyntaxFactory.ArgumentList(
                                                SyntaxFactory
                                                    .SingletonSeparatedList(
                                                        SyntaxFactory
                                                            .Argument(SyntaxFactory.IdentifierName("context"))))))))));

                // AddBodyStatements returns a new method node, so the result is reassigned on
                // every pass.
                executeMethod = executeMethod.AddBodyStatements(variableForContextArgument);
            }

            return executeMethod;
        }

        /// <summary>
        /// Builds return endContext =&gt; { ... }; the callback that ExecuteAsync hands back. For a
        /// non-void entry it adds one Set call per out argument and then per in/out argument, each
        /// copying a value from the awaited result into the context the callback receives. For a
        /// void entry the block stays empty, so the callback writes nothing.
        /// </summary>
        private static ReturnStatementSyntax CreateReturnLambdaSyntax(ICodedWorkflowWithEntryPoint codedWf, bool hasVoidReturn)
        {
            // This empty block is the whole callback body in the void case.
            var statementSyntaxes = SyntaxFactory.Block();

            if (!hasVoidReturn)
            {
                // Example: an out argument total of type int gives total.Set(endContext,
                // (int)result["total"]);.
                foreach (var argument in codedWf.OutArgs)
                {
                    var runAsyncInvokationExpression = GenerateResultSetter(argument, "endContext", "result");

                    statementSyntaxes = statementSyntaxes.AddStatements(SyntaxFactory.ExpressionStatement(runAsyncInvokationExpression));
                }

                // In/out arguments are written back the same way, after all out arguments.
                foreach (var argument in codedWf.InOutArgs)
                {
                    var runAsyncInvokationExpression = GenerateResultSetter(argument, "endContext", "result");

                    statementSyntaxes = statementSyntaxes.AddStatements(
                        SyntaxFactory.ExpressionStatement(runAsyncInvokationExpression));
                }
            }

            return SyntaxFactory.ReturnStatement(
                SyntaxFactory.SimpleLambdaExpression(
                    SyntaxFactory.Parameter(SyntaxFactory.Identifier("endContext")),
                    statementSyntaxes));
        }

        /// <summary>
        /// Builds the public parent activity: a class deriving from System.Activities.Activity,
        /// with the same argument properties as the child and a constructor that wires
        /// Implementation to a new child. The NormalizeWhitespace here formats only this class; the
        /// unit-wide call in GenerateEntryPointInternal lays it out again.
        /// </summary>
        private static ClassDeclarationSyntax GenerateParentActivityClass(string outClassName, string childClassName, ICodedWorkflowWithEntryPoint codedWf)
        {
            // The base type is written as a single dotted identifier node, which prints as
            // System.Activities.Activity in the text.
            var newClass = SyntaxFactory.ClassDeclaration(outClassName)
                .WithModifiers(
                    SyntaxFactory.TokenList(
                        SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                .WithBaseList(
                    SyntaxFactory.BaseList(
                        SyntaxFactory.SingletonSeparatedList<BaseTypeSyntax>(
                            SyntaxFactory.SimpleBaseType(
                                SyntaxFactory.IdentifierName("System.Activities.Activity")))));

            // Properties come before the constructor, and the constructor's initializer assigns to
            // those same property names on the child.
            return AddClassProperties(newClass, outClassName, codedWf)
                .AddMembers(GenerateParentConstructor(outClassName, childClassName, codedWf))
                .NormalizeWhitespace();
        }

        /// <summary>
        /// Emits public Parent() { this.Implementation = () =&gt; { return new ParentChild() { ...
        /// }; }; }. Each call of the delegate builds a new child whose argument properties are
        /// references to the parent's properties of the same name, so values bound on the parent
        /// reach the child.
        /// </summary>
        private static ConstructorDeclarationSyntax GenerateParentConstructor(string className, string childClassName, ICodedWorkflowWithEntryPoint codedWf)
        {
            // The initializer entries are computed before the constructor is built; an empty list
            // gives new ParentChild() { }.
            var argumentExpression = GenerateInitializationArguments(codedWf);

            return SyntaxFactory.ConstructorDeclaration(SyntaxFactory.Identifier(className))
                .WithModifiers(
                    SyntaxFactory.TokenList(
                        SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                .WithBody(
                    SyntaxFactory.Block(
                        SyntaxFactory.SingletonList<StatementSyntax>(
                            SyntaxFactory.ExpressionStatement(
                                SyntaxFactory.AssignmentExpression(
                                    SyntaxKind.SimpleAssignmentExpression,
                                    SyntaxFactory.MemberAccessExpression(
                                        SyntaxKind.SimpleMemberAccessExpression,
                                        SyntaxFactory.ThisExpression(),
                                        SyntaxFactory.IdentifierName("Implementation")),
                                    SyntaxFactory.ParenthesizedLambdaExpression()
                                        .WithBlock(
                                            SyntaxFactory.Block(
                                            SyntaxFactory.SingletonList<StatementSyntax>(SyntaxFactory
                                                    .ReturnStatement(SyntaxFactory.ObjectCreationExpression(
                                                        SyntaxFactory.IdentifierName(childClassName))
                                                .WithArgumentList(SyntaxFactory.ArgumentList())
                                                    .WithInitializer(SyntaxFactory.InitializerExpression(
                                                        SyntaxKind.ObjectInitializerExpression,
                                                        SyntaxFactory.SeparatedList<ExpressionSyntax>(argumentExpression))))))))))));
        }

        /// <summary>
        /// Lists the child's object-initializer entries: every in argument, then every out argument
        /// except a void one, then every in/out argument. Each entry is followed by a comma,
        /// including the last, which C# accepts in an object initializer, so the final item needs
        /// no special case. With one in argument x and a void out, the array is just the x
        /// assignment and one comma.
        /// </summary>
        private static SyntaxNodeOrToken[] GenerateInitializationArguments(ICodedWorkflowWithEntryPoint codedWf)
        {
            var initializationArguments = new List<SyntaxNodeOrToken>();

            foreach (var inArg in codedWf.InArgs)
            {
                initializationArguments.Add(GeneratePropertyAssigmentSyntax(inArg.TypeInfo, "InArgument"));
                initializationArguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            foreach (var outArg in codedWf.OutArgs)
            {
                // A void type marks an entry method with no return value; AddClassProperties gives
                // it no property on either class, so it gets no assignment here either.
                if (outArg.TypeName == "void")
                {
                    continue;
                }

                initializationArguments.Add(GeneratePropertyAssigmentSyntax(outArg, "OutArgument"));
                initializationArguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            foreach (var inOutArg in codedWf.InOutArgs)
            {
                initializationArguments.Add(GeneratePropertyAssigmentSyntax(inOutArg, "InOutArgument"));
                initializationArguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            return initializationArguments.ToArray();
        }

        /// <summary>
        /// Type and argument names are inserted as raw identifier text, so whatever TypeName holds,
        /// dotted or generic, appears unchanged in the output. argumentDirection is one of
        /// InArgument, OutArgument or InOutArgument, matching the property types AddClassProperties
        /// declares.
        /// </summary>
        private static AssignmentExpressionSyntax GeneratePropertyAssigmentSyntax(ITypeInfo typeInfo, string argumentDirection)
        {
            // Emits Name = (this.Name == null ?
            // (InArgument<T>)Argument.CreateReference((Argument)new InArgument<T>(), "Name") :
            // (InArgument<T>)Argument.CreateReference((Argument)this.Name, "Name")), so
            // the child argument points at the parent's argument by name and never gets a null,
            // even when the parent property was left unset.
            return SyntaxFactory.AssignmentExpression(
                SyntaxKind.SimpleAssignmentExpression,
                SyntaxFactory.IdentifierName(typeInfo.IdentifierName),
                SyntaxFactory.ParenthesizedExpression(
                    SyntaxFactory.ConditionalExpression(
                        SyntaxFactory.BinaryExpression(
                            SyntaxKind.EqualsExpression,
                            SyntaxFactory.MemberAccessExpression(
                                SyntaxKind.SimpleMemberAccessExpression,
                                SyntaxFactory.ThisExpression(),
                                SyntaxFactory.IdentifierName(typeInfo.IdentifierName)),
                            SyntaxFactory.LiteralExpression(
                                SyntaxKind.NullLiteralExpression)),
                        SyntaxFactory.CastExpression(
                            SyntaxFactory.GenericName(
                                SyntaxFactory.Identifier(argumentDirection))
                            .WithTypeArgumentList(
                                SyntaxFactory.TypeArgumentList(
                                    SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                        SyntaxFactory.IdentifierName(typeInfo.TypeName)))),
                            SyntaxFactory.InvocationExpression(
                                SyntaxFactory.MemberAccessExpression(
                                    SyntaxKind.SimpleMemberAccessExpression,
                                    SyntaxFactory.IdentifierName("Argument"),
                                    SyntaxFactory.IdentifierName("CreateReference")))
                            .WithArgumentList(
                                SyntaxFactory.ArgumentList(
                                    SyntaxFactory.SeparatedList<ArgumentSyntax>(
                                        new SyntaxNodeOrToken[]{
                                            SyntaxFactory.Argument(
                                                SyntaxFactory.CastExpression(
                                                    SyntaxFactory.IdentifierName("Argument"),
                                                    SyntaxFactory.ObjectCreationExpression(
                                                        SyntaxFactory.GenericName(
                                                            SyntaxFactory.Identifier(argumentDirection))
                                                        .WithTypeArgumentList(
                                                            SyntaxFactory.TypeArgumentList(
                                                                SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                                                    SyntaxFactory.IdentifierName(typeInfo.TypeName)))))
                                                    .WithArgumentList(
                                                        SyntaxFactory.ArgumentList()))),
                                            SyntaxFactory.Token(SyntaxKind.CommaToken),
                                            SyntaxFactory.Argument(
                                                SyntaxFactory.LiteralExpression(
                                                    SyntaxKind.StringLiteralExpression,
                                                    SyntaxFactory.Literal(typeInfo.IdentifierName)))
                                            })))),
                        SyntaxFactory.CastExpression(
                            SyntaxFactory.GenericName(
                                SyntaxFactory.Identifier(argumentDirection))
                            .WithTypeArgumentList(
                                SyntaxFactory.TypeArgumentList(
                                    SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                        SyntaxFactory.IdentifierName(typeInfo.TypeName)))),
                            SyntaxFactory.InvocationExpression(
                                SyntaxFactory.MemberAccessExpression(
                                    SyntaxKind.SimpleMemberAccessExpression,
                                    SyntaxFactory.IdentifierName("Argument"),
                                    SyntaxFactory.IdentifierName("CreateReference")))
                            .WithArgumentList(
                                SyntaxFactory.ArgumentList(
                                    SyntaxFactory.SeparatedList<ArgumentSyntax>(
                                        new SyntaxNodeOrToken[]{
                                            SyntaxFactory.Argument(
                                                SyntaxFactory.CastExpression(
                                                    SyntaxFactory.IdentifierName("Argument"),
                                                    SyntaxFactory.MemberAccessExpression(
                                                        SyntaxKind.SimpleMemberAccessExpression,
                                                        SyntaxFactory.ThisExpression(),
                                                        SyntaxFactory.IdentifierName(typeInfo.IdentifierName)))),
                                            SyntaxFactory.Token(SyntaxKind.CommaToken),
                                            SyntaxFactory.Argument(
                                                SyntaxFactory.LiteralExpression(
                                                    SyntaxKind.StringLiteralExpression,
                                                    SyntaxFactory.Literal(typeInfo.IdentifierName)))
                                            })))))));
        }

        /// <summary>
        /// Emits public Type Name { get; set; } as an auto-property; the type is raw text, so a
        /// value such as InArgument&lt;int&gt; passes through as written.
        /// </summary>
        private static PropertyDeclarationSyntax GenerateClassProperty(string propertyType, string propertyName)
        {
            return SyntaxFactory
                .PropertyDeclaration(
                    SyntaxFactory.IdentifierName(propertyType),
                    propertyName)
                .WithModifiers(
                    SyntaxFactory.TokenList(
                        SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                .WithAccessorList(
                    SyntaxFactory.AccessorList(
                        SyntaxFactory.List(
                        new[]{
                            SyntaxFactory.AccessorDeclaration(
                                SyntaxKind.GetAccessorDeclaration)
                                .WithSemicolonToken(
                                    SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                            SyntaxFactory.AccessorDeclaration(
                                SyntaxKind.SetAccessorDeclaration)
                                .WithSemicolonToken(
                                    SyntaxFactory.Token(SyntaxKind.SemicolonToken))})));
        }

        /// <summary>
        /// Creates the empty override protected override async
        /// Task&lt;Action&lt;AsyncCodeActivityContext&gt;&gt; ExecuteAsync(AsyncCodeActivityContext
        /// context, CancellationToken cancellationToken). The parameter names context and
        /// cancellationToken are fixed because later statements refer to them by exactly those
        /// names.
        /// </summary>
        private static MethodDeclarationSyntax CreateExecuteMethod()
        {
            const string methodName = "ExecuteAsync";

            var contextParameter = CreateParameter("context", "AsyncCodeActivityContext");
            var cancellationTokenParameter = CreateParameter("cancellationToken", "System.Threading.CancellationToken");

            // The returned Action is the end callback built by CreateReturnLambdaSyntax; async
            // lets the body await the run and still return that callback directly.
            return SyntaxFactory.MethodDeclaration(SyntaxFactory.ParseTypeName("System.Threading.Tasks.Task<Action<AsyncCodeActivityContext>>"), methodName)
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.ProtectedKeyword),
                         SyntaxFactory.Token(SyntaxKind.OverrideKeyword), SyntaxFactory.Token(SyntaxKind.AsyncKeyword)))
                .WithParameterList(SyntaxFactory.ParameterList(SyntaxFactory.SeparatedList(new[] { contextParameter, cancellationTokenParameter })))
                .WithBody(SyntaxFactory.Block());
        }

        /// <summary>
        /// ParseTypeName accepts dotted and generic names, so both parameter types can be given as
        /// plain strings.
        /// </summary>
        private static ParameterSyntax CreateParameter(string name, string typeName)
        {
            return SyntaxFactory.Parameter(SyntaxFactory.Identifier(name)).WithType(SyntaxFactory.ParseTypeName(typeName));
        }

        /// <summary>
        /// Appends var codedWorkflow = new global::Namespace.Class();, so the workflow class is
        /// resolved from the global root rather than from inside the generated namespace. With
        /// namespace Demo and class Main this prints new global::Demo.Main(); with no namespace it
        /// prints new global::Main(). The local name codedWorkflow is used by the initialize call,
        /// the entry invocation and both hook lambdas.
        /// </summary>
        private static MethodDeclarationSyntax AddDeclareWorkflow(MethodDeclarationSyntax methodDeclaration, ICodedWorkflowWithEntryPoint codedWf)
        {
            var declareWorkflowExpression = SyntaxFactory.LocalDeclarationStatement(
                    SyntaxFactory.VariableDeclaration(SyntaxFactory.IdentifierName("var"))
                    .WithVariables(SyntaxFactory.SingletonSeparatedList(
                    SyntaxFactory.VariableDeclarator(SyntaxFactory.Identifier("codedWorkflow"))
                    .WithInitializer(
                    SyntaxFactory.EqualsValueClause(
                        SyntaxFactory.ObjectCreationExpression(string.IsNullOrEmpty(codedWf.ClassNamespace) ? SyntaxFactory.IdentifierName("global::" + codedWf.ClassName) : GetQualifiedName("global::" + codedWf.ClassNamespace, codedWf.ClassName))
                        .WithArgumentList(
                        SyntaxFactory.ArgumentList()))))));

            return methodDeclaration.WithBody(methodDeclaration.Body.AddStatements(declareWorkflowExpression));
        }

        /// <summary>
        /// Appends CodedWorkflowHelper.Initialize(codedWorkflow, new
        /// CodedWorkflowsFeatureChecker(new List&lt;string&gt; {
        /// CodedWorkflowsFeatures.AsyncEntrypoints }), context);, with the checker and feature
        /// written fully qualified. The feature list holds that single entry. The call reads
        /// codedWorkflow and context, so it follows the declaration and completes before the entry
        /// method runs.
        /// </summary>
        private static MethodDeclarationSyntax AddInitializeWorkflow(MethodDeclarationSyntax methodDeclaration)
        {
            var initializeWorkflowExpression = SyntaxFactory.ExpressionStatement(SyntaxFactory.InvocationExpression(
                    SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression,
                    SyntaxFactory.IdentifierName("CodedWorkflowHelper"),
                    SyntaxFactory.IdentifierName("Initialize")))
                    .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList<ArgumentSyntax>(
                    new SyntaxNodeOrToken[]
                    {
                        SyntaxFactory.Argument(SyntaxFactory.IdentifierName("codedWorkflow")), SyntaxFactory.Token(SyntaxKind.CommaToken),
                        SyntaxFactory.Argument(SyntaxFactory.ObjectCreationExpression(
                            SyntaxFactory.IdentifierName("UiPath.CodedWorkflows.Utils.CodedWorkflowsFeatureChecker") )
                    .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(
                        SyntaxFactory.ObjectCreationExpression(SyntaxFactory.GenericName(SyntaxFactory.Identifier("System.Collections.Generic.List"))
                        .WithTypeArgumentList(SyntaxFactory.TypeArgumentList(
                            SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                            SyntaxFactory.PredefinedType(
                                SyntaxFactory.Token(SyntaxKind.StringKeyword)))))).WithArgumentList(SyntaxFactory.ArgumentList())
                        .WithInitializer(
                        SyntaxFactory.InitializerExpression(
                            SyntaxKind.CollectionInitializerExpression,
                            SyntaxFactory.SingletonSeparatedList<ExpressionSyntax>(
                            SyntaxFactory.IdentifierName("UiPath.CodedWorkflows.Utils.CodedWorkflowsFeatures.AsyncEntrypoints" ))))))))), SyntaxFactory.Token(SyntaxKind.CommaToken), SyntaxFactory.Argument(SyntaxFactory.IdentifierName("context"))}))));

            return methodDeclaration.WithBody(methodDeclaration.Body.AddStatements(initializeWorkflowExpression));
        }

        /// <summary>
        /// Builds the argument list (var_a, var_b) for the entry call, with commas only between
        /// items, since an argument list, unlike an initializer, rejects a trailing comma. An empty
        /// OrderedEntryPointArgs gives ().
        /// </summary>
        private static ArgumentListSyntax GenerateActivityArguments(ICodedWorkflowWithEntryPoint codedWf)
        {
            var arguments = codedWf.OrderedEntryPointArgs.Select(a => a.Name);
            var nodes = new List<SyntaxNodeOrToken>();
            for (var index = 0; index < arguments.Count(); index++)
            {
                // The "var_" names match the locals declared in PopulateParameters, and the order
                // comes from OrderedEntryPointArgs so that the positions line up with the
                // entry method's parameters.
                nodes.Add(SyntaxFactory.Argument(SyntaxFactory.IdentifierName("var_" + arguments.ElementAt(index))));
                // Example with three names: commas follow indexes 0 and 1 only, because index 2
                // equals Count() - 1.
                if (index < arguments.Count() - 1)
                {
                    nodes.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
                }
            }

            return SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList<ArgumentSyntax>(nodes.ToArray()));
        }

        /// <summary>
        /// Produces await Task.Run(() =&gt;
        /// CodedWorkflowHelper.RunWithExceptionHandlingAsync(before, execute, after),
        /// cancellationToken). The helper receives three lambdas by position: a before hook, the
        /// entry call that packs outputs into a dictionary, and an after hook taking the exception
        /// and output arguments. The cancellationToken goes to Task.Run, not to the helper.
        /// </summary>
        private AwaitExpressionSyntax GenerateRunWithExceptionHandlingDeclaration(ICodedWorkflowWithEntryPoint codedWf, bool hasVoidReturn)
        {
            var arguments = new List<SyntaxNodeOrToken>();
            // Computed once and given to both hooks, so they report the same path.
            var relativeFilePath = Path.GetRelativePath(_project.ProjectDirectory, codedWf.FilePath);

            arguments.Add(GenerateBeforeMethodInvocation(relativeFilePath));
            arguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            // The execute lambda sits between the two hooks; swapping the order here would hand
            // the helper the wrong delegate in each position.
            arguments.Add(GenerateActivityExecuteMethodInvocation(codedWf, hasVoidReturn));
            arguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            arguments.Add(GenerateAfterMethodInvocation(relativeFilePath));

            // Task.Run is given a lambda that returns the helper's task, and Task.Run unwraps such
            // a task. The await therefore yields the helper's own result rather than a nested
            // task.
            return SyntaxFactory.AwaitExpression(SyntaxFactory.InvocationExpression(SyntaxFactory.MemberAccessExpression(
                SyntaxKind.SimpleMemberAccessExpression,
                SyntaxFactory.IdentifierName("System.Threading.Tasks.Task"),
                SyntaxFactory.IdentifierName("Run")))
            .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList<ArgumentSyntax>(
            new SyntaxNodeOrToken[]
                {
                    SyntaxFactory.Argument(SyntaxFactory.ParenthesizedLambdaExpression().WithExpressionBody(SyntaxFactory.InvocationExpression(SyntaxFactory.MemberAccessExpression(
                    SyntaxKind.SimpleMemberAccessExpression,
                    SyntaxFactory.IdentifierName("CodedWorkflowHelper"),
                    SyntaxFactory.IdentifierName("RunWithExceptionHandlingAsync" )))
                    .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList<ArgumentSyntax>(
                    arguments))))),
                    SyntaxFactory.Token(SyntaxKind.CommaToken),
                    SyntaxFactory.Argument(SyntaxFactory.IdentifierName("cancellationToken"))}))));
        }

        /// <summary>
        /// Emits codedWorkflow.EntryMethod(var_...), using the entry method name as given and the
        /// argument list from GenerateActivityArguments.
        /// </summary>
        private static InvocationExpressionSyntax GenerateActivityInvocation(ICodedWorkflowWithEntryPoint codedWf)
        {
            return SyntaxFactory.InvocationExpression(
                SyntaxFactory.MemberAccessExpression(
                    SyntaxKind.SimpleMemberAccessExpression,
                    SyntaxFactory.IdentifierName("codedWorkflow"),
                    SyntaxFactory.IdentifierName(codedWf.EntryPointMethodName)))
                .WithArgumentList(GenerateActivityArguments(codedWf));
        }

        /// <summary>
        /// Wraps the entry call in a parameterless lambda that returns Task.FromResult(newResult),
        /// where newResult is an IDictionary&lt;string, object&gt; keyed by argument name. One of
        /// three shapes is chosen. Any in/out argument, or more than one out argument, gives the
        /// multiple-output shape. Otherwise a non-void return gives the single-output shape.
        /// Otherwise the void shape is used.
        /// </summary>
        private static ArgumentSyntax GenerateActivityExecuteMethodInvocation(ICodedWorkflowWithEntryPoint codedWf, bool hasVoidReturn)
        {
            var activityInvocation = GenerateActivityInvocation(codedWf);

            var bodyStatement = SyntaxFactory.Block();
            // Multiple outputs: var result = call; then each non-void out or in/out name N becomes
            // the pair {"N", result.N}. For outs x and y this gives { {"x", result.x}, {"y",
            // result.y}, }.
            if (codedWf.InOutArgs.Any() || (codedWf.OutArgs.Count() > 1))
            {
                var resultAssignment = AssignInvocationToResult(activityInvocation);
                var resultDictionary = GenerateResultDictionaryWithMultipleOuts(codedWf, "newResult");
                var returnStatement = GetTaskReturnStatement("newResult");

                bodyStatement = bodyStatement.AddStatements(resultAssignment, resultDictionary, returnStatement);
            }
            else if (!hasVoidReturn)
            {
                // Single output: the call's whole return value is stored under the one out
                // argument's name, so an out named total gives { {"total", result} }. This branch
                // reads OutArgs.First(), so it relies on an out argument being present.
                var resultAssignment = AssignInvocationToResult(activityInvocation);
                var resultDictionary = GenerateResultDictionaryWithOneOutput(codedWf.OutArgs.First().IdentifierName, "newResult");
                var returnStatement = GetTaskReturnStatement("newResult");

                bodyStatement = bodyStatement.AddStatements(resultAssignment, resultDictionary, returnStatement);
            }
            else
            {
                // Void return: the call runs as a plain statement, and the dictionary comes from
                // the multiple-output builder, which skips void outs. With no in/out arguments in
                // this branch, the lambda returns an empty dictionary. The parts are built out of
                // order, but AddStatements emits them as call, dictionary, return.
                var returnStatement = GetTaskReturnStatement("newResult");
                var resultDictionary = GenerateResultDictionaryWithMultipleOuts(codedWf, "newResult");

                bodyStatement = bodyStatement.AddStatements(
                        SyntaxFactory.ExpressionStatement(activityInvocation),
                        resultDictionary,
                        returnStatement);
            }

            return SyntaxFactory.Argument(
                SyntaxFactory.ParenthesizedLambdaExpression().WithBlock(bodyStatement));
        }

        /// <summary>
        /// Declares IDictionary&lt;string, object&gt; name = new Dictionary&lt;string, object&gt; {
        /// {"A", result.A}, ... }; from out arguments, then in/out arguments, skipping any whose
        /// type is void. Every pair is followed by a comma, which a collection initializer accepts;
        /// with no pairs the initializer is empty.
        /// </summary>
        private static LocalDeclarationStatementSyntax GenerateResultDictionaryWithMultipleOuts(ICodedWorkflowWithEntryPoint codedWf, string resultIdenfierName)
        {
            var initializationArguments = new List<SyntaxNodeOrToken>();

            foreach (var outArg in codedWf.OutArgs)
            {
                // Void entries have no value to store, so they are left out of the dictionary.
                if (outArg.TypeName == "void")
                {
                    continue;
                }

                var initializer = GetResultKeyPairSetter(outArg.IdentifierName);

                initializationArguments.Add(initializer);
                initializationArguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            foreach (var inOutArg in codedWf.InOutArgs)
            {
                if (inOutArg.TypeName == "void")
                {
                    continue;
                }

                var initializer = GetResultKeyPairSetter(inOutArg.IdentifierName);

                initializationArguments.Add(initializer);
                initializationArguments.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            // Declared as the interface type holding a concrete Dictionary; both type names are
            // fully qualified, so no extra using is needed for them.
            return SyntaxFactory.LocalDeclarationStatement(
                SyntaxFactory
                .VariableDeclaration(
                    SyntaxFactory.QualifiedName(
                        SyntaxFactory.QualifiedName(
                            SyntaxFactory.QualifiedName(
                                SyntaxFactory.IdentifierName("System"),
                                SyntaxFactory.IdentifierName("Collections")),
                            SyntaxFactory.IdentifierName("Generic")),
                        SyntaxFactory.GenericName(
                            SyntaxFactory.Identifier("IDictionary"))
                        .WithTypeArgumentList(
                            SyntaxFactory.TypeArgumentList(
                                SyntaxFactory.SeparatedList<TypeSyntax>(
                                    new SyntaxNodeOrToken[]{
                                        SyntaxFactory.PredefinedType(
                                            SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                        SyntaxFactory.PredefinedType(
                                            SyntaxFactory.Token(SyntaxKind.ObjectKeyword))})))))
                    .WithVariables(SyntaxFactory.SingletonSeparatedList(
                        SyntaxFactory.VariableDeclarator(
                            SyntaxFactory.Identifier(resultIdenfierName)
                            ).WithInitializer(
                            SyntaxFactory.EqualsValueClause(
                                SyntaxFactory.ObjectCreationExpression(
                                    SyntaxFactory.GenericName(SyntaxFactory.Identifier("System.Collections.Generic.Dictionary"))
                                    .WithTypeArgumentList(SyntaxFactory.TypeArgumentList(
                                        SyntaxFactory.SeparatedList<TypeSyntax>(
                                    new SyntaxNodeOrToken[]{
                                        SyntaxFactory.PredefinedType(
                                            SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                        SyntaxFactory.PredefinedType(
                                            SyntaxFactory.Token(SyntaxKind.ObjectKeyword))}))))
                                    .WithInitializer(
                                    SyntaxFactory.InitializerExpression(
                                        SyntaxKind.CollectionInitializerExpression,
                                        SyntaxFactory.SeparatedList<ExpressionSyntax>(initializationArguments.ToArray()))))))));
        }

        /// <summary>
        /// Emits return Task.FromResult(name);. The execute lambda is not async, so it returns an
        /// already completed task wrapping the dictionary it has just built.
        /// </summary>
        private static ReturnStatementSyntax GetTaskReturnStatement(string identifierName)
        {
            return SyntaxFactory.ReturnStatement(
                SyntaxFactory.InvocationExpression(
                    SyntaxFactory.MemberAccessExpression(
                        SyntaxKind.SimpleMemberAccessExpression,
                        SyntaxFactory.IdentifierName("System.Threading.Tasks.Task"),
                        SyntaxFactory.IdentifierName("FromResult")))
                .WithArgumentList(
                    SyntaxFactory.ArgumentList(
                        SyntaxFactory.SingletonSeparatedList(
                            SyntaxFactory.Argument(
                                SyntaxFactory.IdentifierName(identifierName))))));
        }

        /// <summary>
        /// Same declaration as the multiple-output builder, but with a single pair whose value is
        /// the bare result local rather than a member of it. For an out named total it gives {
        /// {"total", result} }, with no trailing comma after the one element.
        /// </summary>
        private static LocalDeclarationStatementSyntax GenerateResultDictionaryWithOneOutput(string outputArgIdentifierName, string resultIdentifierName)
        {
            var resultDictionary = SyntaxFactory.LocalDeclarationStatement(
                SyntaxFactory
                .VariableDeclaration(
                    SyntaxFactory.QualifiedName(
                        SyntaxFactory.QualifiedName(
                            SyntaxFactory.QualifiedName(
                                SyntaxFactory.IdentifierName("System"),
                                SyntaxFactory.IdentifierName("Collections")),
                            SyntaxFactory.IdentifierName("Generic")),
                        SyntaxFactory.GenericName(
                            SyntaxFactory.Identifier("IDictionary"))
                        .WithTypeArgumentList(
                            SyntaxFactory.TypeArgumentList(
                                SyntaxFactory.SeparatedList<TypeSyntax>(
                                    new SyntaxNodeOrToken[]{
                                        SyntaxFactory.PredefinedType(
                                            SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                        SyntaxFactory.PredefinedType(
                                            SyntaxFactory.Token(SyntaxKind.ObjectKeyword))})))))
                    .WithVariables(SyntaxFactory.SingletonSeparatedList(
                        SyntaxFactory.VariableDeclarator(
                            SyntaxFactory.Identifier(resultIdentifierName)
                            ).WithInitializer(
                            SyntaxFactory.EqualsValueClause(
                                SyntaxFactory.ObjectCreationExpression(
                                    SyntaxFactory.GenericName(SyntaxFactory.Identifier("System.Collections.Generic.Dictionary"))
                                    .WithTypeArgumentList(SyntaxFactory.TypeArgumentList(
                                        SyntaxFactory.SeparatedList<TypeSyntax>(
                                    new SyntaxNodeOrToken[]{
                                        SyntaxFactory.PredefinedType(
                                            SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                        SyntaxFactory.PredefinedType(
                                            SyntaxFactory.Token(SyntaxKind.ObjectKeyword))}))))
                                    .WithInitializer(
                                    SyntaxFactory.InitializerExpression(
                                        SyntaxKind.CollectionInitializerExpression,
                                        SyntaxFactory.SingletonSeparatedList<ExpressionSyntax>(
                                                SyntaxFactory.InitializerExpression(
                                                SyntaxKind.ComplexElementInitializerExpression,
                                                SyntaxFactory.SeparatedList<ExpressionSyntax>(
                                                    new SyntaxNodeOrToken[]{
                                                        SyntaxFactory.LiteralExpression(
                                                            SyntaxKind.StringLiteralExpression,
                                                            SyntaxFactory.Literal(outputArgIdentifierName)),
                                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                                        SyntaxFactory.IdentifierName("result")}))))))))));

            return resultDictionary;
        }

        /// <summary>
        /// Builds one collection-initializer pair {"Name", result.Name}. The key literal and the
        /// member name are the same string, and GenerateResultSetter later uses that string as the
        /// lookup key.
        /// </summary>
        private static InitializerExpressionSyntax GetResultKeyPairSetter(string identifierName)
        {
            return SyntaxFactory.InitializerExpression(
                SyntaxKind.ComplexElementInitializerExpression,
                SyntaxFactory.SeparatedList<ExpressionSyntax>(
                    new SyntaxNodeOrToken[]{
                        SyntaxFactory.LiteralExpression(
                            SyntaxKind.StringLiteralExpression,
                            SyntaxFactory.Literal(identifierName)),
                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                        SyntaxFactory.MemberAccessExpression(
                            SyntaxKind.SimpleMemberAccessExpression,
                            SyntaxFactory.IdentifierName("result"),
                            SyntaxFactory.IdentifierName(identifierName))}));
        }

        /// <summary>
        /// Emits () =&gt; { if (codedWorkflow is IBeforeAfterRun codedWorkflowWithBeforeAfter) {
        /// codedWorkflowWithBeforeAfter.Before(new BeforeRunContext { RelativeFilePath = "..." });
        /// } return Task.CompletedTask; }. A workflow that does not implement IBeforeAfterRun skips
        /// the call, and the lambda returns a completed task either way. A null path is written as
        /// an empty string literal.
        /// </summary>
        private static ArgumentSyntax GenerateBeforeMethodInvocation(string relativeFilePath)
        {
            return SyntaxFactory.Argument(SyntaxFactory.ParenthesizedLambdaExpression().WithBlock(SyntaxFactory.Block(new StatementSyntax[]
            {
                    SyntaxFactory.IfStatement(SyntaxFactory.IsPatternExpression(SyntaxFactory.IdentifierName("codedWorkflow"),
                    SyntaxFactory.DeclarationPattern(SyntaxFactory.IdentifierName("IBeforeAfterRun"),
                    SyntaxFactory.SingleVariableDesignation(SyntaxFactory.Identifier("codedWorkflowWithBeforeAfter")))),
                    SyntaxFactory.Block(
                    SyntaxFactory.SingletonList<StatementSyntax>(
                    SyntaxFactory.ExpressionStatement(
                    SyntaxFactory.InvocationExpression(
                    SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression,
                    SyntaxFactory.IdentifierName( "codedWorkflowWithBeforeAfter"),
                    SyntaxFactory.IdentifierName( "Before")))
                    .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(SyntaxFactory.ObjectCreationExpression(SyntaxFactory.IdentifierName("BeforeRunContext")).WithArgumentList(SyntaxFactory.ArgumentList()).WithInitializer(SyntaxFactory.InitializerExpression(SyntaxKind.ObjectInitializerExpression, SyntaxFactory.SingletonSeparatedList<ExpressionSyntax>(SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression, SyntaxFactory.IdentifierName("RelativeFilePath"), SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(relativeFilePath ?? "")))))))))))))), SyntaxFactory.ReturnStatement(SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression,SyntaxFactory.IdentifierName("System.Threading.Tasks.Task"), SyntaxFactory.IdentifierName("CompletedTask")))
            })));
        }

        /// <summary>
        /// Emits (exception, outArgs) =&gt; { ... }, which calls After with an AfterRunContext
        /// carrying the relative path and the exception parameter when codedWorkflow implements
        /// IBeforeAfterRun, then returns Task.CompletedTask. The two parameters are written without
        /// types, so theirs are inferred from the delegate the helper expects.
        /// </summary>
        private static ArgumentSyntax GenerateAfterMethodInvocation(string relativeFilePath)
        {
            return SyntaxFactory.Argument(SyntaxFactory.ParenthesizedLambdaExpression().WithParameterList(SyntaxFactory.ParameterList(SyntaxFactory.SeparatedList<ParameterSyntax>(
                new SyntaxNodeOrToken[] { SyntaxFactory.Parameter(SyntaxFactory.Identifier("exception")), SyntaxFactory.Token(SyntaxKind.CommaToken), SyntaxFactory.Parameter(SyntaxFactory.Identifier("outArgs")) }))).WithBlock(SyntaxFactory.Block(new StatementSyntax[]
            {
                    SyntaxFactory.IfStatement(SyntaxFactory.IsPatternExpression(SyntaxFactory.IdentifierName("codedWorkflow"), SyntaxFactory.DeclarationPattern(SyntaxFactory.IdentifierName("IBeforeAfterRun"),
                    SyntaxFactory.SingleVariableDesignation(SyntaxFactory.Identifier("codedWorkflowWithBeforeAfter")))),
                    SyntaxFactory.Block(SyntaxFactory.SingletonList<StatementSyntax>(
                    SyntaxFactory.ExpressionStatement(
                    SyntaxFactory.InvocationExpression(
                    SyntaxFactory.MemberAccessExpression(
                    SyntaxKind.SimpleMemberAccessExpression,
                    SyntaxFactory.IdentifierName(
                    "codedWorkflowWithBeforeAfter"),
                    SyntaxFactory.IdentifierName("After")))
                    .WithArgumentList(SyntaxFactory.ArgumentList(
                    SyntaxFactory.SingletonSeparatedList(
                    SyntaxFactory.Argument(
                    SyntaxFactory.ObjectCreationExpression(SyntaxFactory.IdentifierName("AfterRunContext"))
                    .WithArgumentList(SyntaxFactory.ArgumentList())
                    .WithInitializer(SyntaxFactory.InitializerExpression(SyntaxKind.ObjectInitializerExpression, SyntaxFactory.SeparatedList<ExpressionSyntax>(
                    new SyntaxNodeOrToken[] { SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression, SyntaxFactory.IdentifierName("RelativeFilePath"),
                        SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(relativeFilePath))),
                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                        SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                            SyntaxFactory.IdentifierName("Exception"), SyntaxFactory.IdentifierName("exception")) }))))))))))),
                    SyntaxFactory.ReturnStatement(SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.IdentifierName("System.Threading.Tasks.Task"),
                    SyntaxFactory.IdentifierName("CompletedTask")))
            })));
        }

        /// <summary>
        /// Emits var result = expression;. It is used for the entry call inside the execute lambda
        /// and for the awaited run in ExecuteAsync. In the first, result holds the method's return
        /// value; in the second, it holds the helper's output.
        /// </summary>
        private static LocalDeclarationStatementSyntax AssignInvocationToResult(ExpressionSyntax invokationExpression)
        {
            return SyntaxFactory.LocalDeclarationStatement(
                SyntaxFactory.VariableDeclaration(
                    SyntaxFactory.IdentifierName("var"))
                .WithVariables(
                    SyntaxFactory.SeparatedList(
                        new[]{
                            SyntaxFactory.VariableDeclarator(
                                SyntaxFactory.Identifier("result"))
                                .WithInitializer(
                                SyntaxFactory.EqualsValueClause(
                                    invokationExpression))})));
        }

        /// <summary>
        /// The fixed set covers names the generated statements use unqualified, such as Activity,
        /// InArgument and AsyncCodeActivityContext. The HashSet drops exact-duplicate strings, so a
        /// workflow that already lists System gets it once.
        /// </summary>
        private static CompilationUnitSyntax AddUsings(CompilationUnitSyntax compilationUnit, IEnumerable<string> usings)
        {
            var usingSet = new HashSet<string>() {
            "System",
            "System.Activities",
            "UiPath.CodedWorkflows",
            "UiPath.CodedWorkflows.Utils",
            };

            // Null and empty entries are removed before the merge; entries that differ only in
            // spacing are not treated as duplicates.
            usingSet.UnionWith(usings.Where(u => !string.IsNullOrEmpty(u)));

            foreach (var currentUsing in usingSet)
            {
                // An entry whose "static" stands as a keyword, not inside a name, is treated as a
                // static using: everything after it is trimmed and parsed as the type name, and the
                // static keyword is added back.
                var staticTypeName = currentUsing.GetStaticUsingTypeName();
                // A null result selects the ordinary namespace branch below.
                if (staticTypeName != null)
                {
                    // Only static usings carry Simplifier.Annotation. This class produces text and
                    // runs no simplifier, so the annotation matters only if the tree is later
                    // handed to one.
                    var usingDirective = SyntaxFactory.UsingDirective(
                        SyntaxFactory.ParseName(staticTypeName)).WithAdditionalAnnotations(Simplifier.Annotation).WithStaticKeyword(SyntaxFactory.Token(SyntaxKind.StaticKeyword));

                    compilationUnit = compilationUnit.AddUsings(usingDirective);
                }
                else
                {
                    // Ordinary entries are parsed as written, so System.Linq becomes using
                    // System.Linq;.
                    var usingDirective = SyntaxFactory.UsingDirective(
                        SyntaxFactory.ParseName(currentUsing));
                    compilationUnit = compilationUnit.AddUsings(usingDirective);
                }
            }

            return compilationUnit;
        }

        /// <summary>
        /// Adds the run statement and the closing return to ExecuteAsync. hasVoidReturn is true
        /// only when there is exactly one out argument and its type is void; an entry with no out
        /// arguments counts as non-void here. Example: OutArgs = [void] gives a bare await and an
        /// empty callback, while OutArgs = [int total] gives var result = await ...; and a callback
        /// that sets total.
        /// </summary>
        private MethodDeclarationSyntax PopulateExecuteMethod(ICodedWorkflowWithEntryPoint codedWf, MethodDeclarationSyntax executeMethod)
        {
            var hasVoidReturn = codedWf.OutArgs.Count() == 1 && codedWf.OutArgs.First().TypeName == "void";

            var runAssignmentArgument = GenerateRunWithExceptionHandlingDeclaration(codedWf, hasVoidReturn);
            if (!hasVoidReturn)
            {
                // The awaited value is stored as result, the name the returned callback indexes.
                var assignExpression = AssignInvocationToResult(runAssignmentArgument);

                executeMethod = executeMethod.AddBodyStatements(assignExpression);
            }
            else
            {
                // Only do the awaiting, result values will already be correct
                executeMethod = executeMethod.AddBodyStatements(SyntaxFactory.ExpressionStatement(runAssignmentArgument));
            }

            // Added last, so it is the method's final statement and runs after the awaited run has
            // produced result.
            executeMethod = executeMethod.AddBodyStatements(CreateReturnLambdaSyntax(codedWf, hasVoidReturn));

            return executeMethod;
        }

        /// <summary>
        /// Emits Name.Set(context, (Type)result["Name"]). The same name serves as the activity
        /// property and as the key in the result, and the cast restores the declared type from the
        /// stored object. contextName and resultName default to context and result, but both calls
        /// in this class pass endContext, so the write goes to the context handed to the callback.
        /// </summary>
        private static InvocationExpressionSyntax GenerateResultSetter(ITypeInfo argumentTypeInfo, string contextName = "context", string resultName = "result")
        {
            var identifierName = SyntaxFactory.IdentifierName(contextName);
            var resultReference = SyntaxFactory.IdentifierName(resultName);
            // TypeName is used verbatim in the cast, so total of type int gives
            // (int)result["total"], which unboxes a stored value type.
            var resultAccessor = SyntaxFactory.CastExpression(
                SyntaxFactory.IdentifierName(argumentTypeInfo.TypeName),
                SyntaxFactory.ElementAccessExpression(resultReference).WithArgumentList(
                    SyntaxFactory.BracketedArgumentList(
                        SyntaxFactory.SingletonSeparatedList(
                            SyntaxFactory.Argument(
                                SyntaxFactory.LiteralExpression(
                                    SyntaxKind.StringLiteralExpression,
                                    SyntaxFactory.Literal(argumentTypeInfo.IdentifierName)))))));

            return SyntaxFactory.InvocationExpression(
                                SyntaxFactory.MemberAccessExpression(
                                    SyntaxKind.SimpleMemberAccessExpression,
                                    SyntaxFactory.IdentifierName(argumentTypeInfo.IdentifierName),
                                    SyntaxFactory.IdentifierName("Set")),
                                SyntaxFactory.ArgumentList(
                                    SyntaxFactory.SeparatedList(
                                        new ArgumentSyntax[]{
                                            SyntaxFactory.Argument(identifierName),
                                            SyntaxFactory.Argument(resultAccessor)})));
        }

        /// <summary>
        /// Adds public InArgument&lt;T&gt; Name { get; set; }. When a default expression is given,
        /// the property gets the initializer new InArgument&lt;T&gt;(value), so it starts out
        /// holding an argument built from that expression. A null value leaves the property without
        /// an initializer.
        /// </summary>
        private static ClassDeclarationSyntax AddInputArgClassMember(ClassDeclarationSyntax classDeclaration, string typeName, string identifierName, string value = null)
        {
            var propertyDeclaration = GenerateClassProperty($"InArgument<{typeName}>", identifierName);

            if (value != null)
            {
                // value is spliced into the text as written, so it must itself be a C# expression,
                // such as 5 or "abc".
                var initializeProperty = SyntaxFactory.EqualsValueClause(SyntaxFactory.ParseExpression($"new InArgument<{typeName}>({value});"));
                propertyDeclaration = propertyDeclaration.WithInitializer(initializeProperty);
            }

            return classDeclaration.AddMembers(propertyDeclaration);
        }

        /// <summary>
        /// Adds a plain auto-property whose type text arrives already wrapped, such as
        /// OutArgument&lt;int&gt;.
        /// </summary>
        private static ClassDeclarationSyntax AddClassMembers(ClassDeclarationSyntax classDeclaration, string typeName, string identifierName)
        {
            var propertyDeclaration = GenerateClassProperty(typeName, identifierName);
            return classDeclaration.AddMembers(propertyDeclaration);
        }

        /// <summary>
        /// Declares the argument properties shared by parent and child: in arguments with their
        /// defaults, then non-void outs, then in/out arguments. Both classes go through this
        /// method, so their property names line up with the initializer in the parent constructor.
        /// </summary>
        private static ClassDeclarationSyntax AddClassProperties(ClassDeclarationSyntax classDeclaration, string className, ICodedWorkflowWithEntryPoint codedWf)
        {
            foreach (var arg in codedWf.InArgs)
            {
                // Default value expressions apply only to in arguments; outs and in/outs never get
                // an initializer.
                classDeclaration = AddInputArgClassMember(classDeclaration, arg.TypeInfo.TypeName, arg.TypeInfo.IdentifierName, arg.DefaultValueExpression);
            }

            foreach (var arg in codedWf.OutArgs)
            {
                // A void out stands for a method with no return value and gets no property.
                if (arg.TypeName != "void")
                {
                    classDeclaration = AddClassMembers(classDeclaration, $"OutArgument<{arg.TypeName}>", arg.IdentifierName);
                }
            }

            foreach (var arg in codedWf.InOutArgs)
            {
                // In/out arguments become InOutArgument<T> properties after all outs.
                classDeclaration = AddClassMembers(classDeclaration, $"InOutArgument<{arg.TypeName}>", arg.IdentifierName);
            }

            return classDeclaration;
        }

        /// <summary>
        /// Emits public Child() { DisplayName = "ClassName"; }. The workflow's class name becomes
        /// the activity's display name, or an empty string when the name is null.
        /// </summary>
        private static ConstructorDeclarationSyntax GenerateConstructorDeclaration(string className, ICodedWorkflowWithEntryPoint codedWf)
        {
            return SyntaxFactory.ConstructorDeclaration(SyntaxFactory.Identifier(className))
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                .WithBody(SyntaxFactory.Block(SyntaxFactory.SingletonList<StatementSyntax>(SyntaxFactory.ExpressionStatement(SyntaxFactory.AssignmentExpression(
                    SyntaxKind.SimpleAssignmentExpression,
                    SyntaxFactory.IdentifierName("DisplayName"),
                    SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression,  SyntaxFactory.Literal(codedWf.ClassName ?? string.Empty)))))));
        }

        /// <summary>
        /// Joins namespace and class into one qualified name such as global::Demo.Main. The
        /// namespace part is a single identifier node holding the whole dotted text, which prints
        /// as expected because only text is produced. An empty namespace returns the class name
        /// alone.
        /// </summary>
        private static NameSyntax GetQualifiedName(string wfClassnamespace, string wfClassname)
        {
            if (!string.IsNullOrEmpty(wfClassnamespace))
            {
                return SyntaxFactory.QualifiedName(SyntaxFactory.IdentifierName(wfClassnamespace), SyntaxFactory.IdentifierName(wfClassname));
            }

            return SyntaxFactory.IdentifierName(wfClassname);
        }

        /// <summary>
        /// Naming rule shared by the parent constructor and the child class declaration: Sum gives
        /// SumChild.
        /// </summary>
        private static string GetChildActivityName(string className)
        {
            return className + "Child";
        }
    }
}
