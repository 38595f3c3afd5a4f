/*
 * Turns one coded workflow that has an entry-point method into C# source for a pair of activity
 * classes, built as a Roslyn syntax tree and returned as text. The outer class derives from
 * System.Activities.Activity and exposes the workflow's in, out and in/out arguments as
 * properties. Its Implementation builds an inner CodeActivity that carries the same properties.
 * The inner class's Execute method creates the workflow object, initializes it, and calls its
 * entry method through CodedWorkflowHelper.RunWithExceptionHandling with Before and After hooks.
 * It then copies the returned values back into the out and in/out arguments. The helpers share
 * fixed local names in the emitted code ("codedWorkflow", "context", "result", "newResult"), so a
 * declaration and every read of it must be renamed together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Simplification;
using UiPath.Project;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.ProjectCompiler.Utilities
{
    /// <summary>
    /// Holds one workflow, the name for the outer class and the project, and emits their source on
    /// request. The fields are read-only and are never changed after construction, so each Generate
    /// call rebuilds the same tree from scratch.
    /// </summary>
    internal class EntryPointActivityGenerator
    {
        /// <summary>
        /// Describes the workflow: its usings, class and namespace, entry method, ordered
        /// parameters, argument lists by direction, and file path.
        /// </summary>
        private readonly ICodedWorkflowWithEntryPoint _codedWf;
        /// <summary>
        /// Supplies the project directory and name, from which the relative file path and the
        /// emitted namespace are derived.
        /// </summary>
        private readonly IWorkflowProject _project;

        /// <summary>
        /// Name of the outer activity class; the inner one is this name with "Child" appended.
        /// </summary>
        private readonly string _outClassName;

        /// <summary>
        /// Stores its arguments as given, with no checks for null or empty values.
        /// </summary>
        public EntryPointActivityGenerator(ICodedWorkflowWithEntryPoint codedWf, string outClassName, IWorkflowProject project)
        {
            _codedWf = codedWf;
            _outClassName = outClassName;
            _project = project;
        }

        /// <summary>
        /// Returns the whole generated file as a string, with the trivia that NormalizeWhitespace
        /// added.
        /// </summary>
        public string Generate()
        {
            return GenerateEntryPointInternal(_codedWf, _outClassName).ToFullString();
        }

        /// <summary>
        /// Builds the compilation unit in this order: usings, then one namespace that holds the
        /// outer class followed by the inner class.
        /// </summary>
        private CompilationUnitSyntax GenerateEntryPointInternal(ICodedWorkflowWithEntryPoint codedWf, string outClassname)
        {
            // The inner class name is fixed here so that the outer class's Implementation lambda
            // and the inner declaration use the same name.
            var childName = GetChildActivityName(outClassname);

            // Starts from an empty compilation unit and adds the fixed usings merged with the
            // workflow's own.
            var compilationUnit = AddUsings(SyntaxFactory.CompilationUnit(), codedWf.Usings);

            var parentClass = GenerateParentActivityClass(outClassname, childName, codedWf);
            var childClass = GenerateChildActivityClass(childName, codedWf);

            // The workflow path relative to the project root feeds the namespace, so two workflows
            // in different folders get different namespaces.
            var projectRelativePath = Path.GetRelativePath(_project.ProjectDirectory, codedWf.FilePath);

            // The final NormalizeWhitespace lays out indentation and spacing for the whole tree,
            // because SyntaxFactory nodes carry no trivia of their own.
            var result = compilationUnit.AddMembers(
                    SyntaxFactory.NamespaceDeclaration(
                        SyntaxFactory.IdentifierName(CodeSourceParseUtil.GenerateValidNamespace(_project.Name, projectRelativePath)))
                        .AddMembers(parentClass, childClass))
            .NormalizeWhitespace();

            return result;
        }

        /// <summary>
        /// Builds the CodeActivity subclass that does the actual work: argument properties, a
        /// constructor that sets DisplayName, and an Execute override.
        /// </summary>
        private ClassDeclarationSyntax GenerateChildActivityClass(string outClassName, ICodedWorkflowWithEntryPoint codedWf)
        {
            var classDeclaration = SyntaxFactory.ClassDeclaration(outClassName)
                .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                .AddBaseListTypes(SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName("CodeActivity")));

            // The inner class gets the same argument properties as the outer one, because the
            // outer class's object initializer assigns to them by name.
            classDeclaration = AddClassProperties(classDeclaration, outClassName, codedWf);

            // The constructor only sets DisplayName to the workflow's class name.
            var constructor = GenerateConstructorDeclaration(outClassName, codedWf);
            classDeclaration = classDeclaration.AddMembers(constructor);

            // Execute starts as an empty body, and each step below appends statements. The
            // declaration of codedWorkflow must come first, because the Initialize call and the
            // Run lambdas refer to that local.
            var executeMethod = GenerateExecuteMethod();
            executeMethod = AddDeclareWorkflow(executeMethod, codedWf);
            executeMethod = AddInitializeWorkflow(executeMethod);
            // The invocation and the write-back of results are appended last, so they run after
            // the workflow has been initialized with the activity context.
            executeMethod = PopulateExecuteMethod(codedWf, executeMethod);
            return classDeclaration.AddMembers(executeMethod);
        }

        /// <summary>
        /// Builds the public Activity subclass that callers see. It holds the argument properties
        /// and a constructor that sets Implementation to a factory for the inner class.
        /// </summary>
        private static ClassDeclarationSyntax GenerateParentActivityClass(string outClassName, string childClassName, ICodedWorkflowWithEntryPoint codedWf)
        {
            // The base type is written fully qualified, so it does not rely on the
            // System.Activities using.
            var classDeclaration = SyntaxFactory.ClassDeclaration(outClassName)
                    .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                    .WithBaseList(
                        SyntaxFactory.BaseList(
                        SyntaxFactory.SingletonSeparatedList<BaseTypeSyntax>(
                            SyntaxFactory.SimpleBaseType(
                                SyntaxFactory.IdentifierName("System.Activities.Activity")))));

            // The outer class gets the argument properties here, so a caller can bind values to
            // it.
            classDeclaration = AddClassProperties(classDeclaration, outClassName, codedWf);

            var constructor = GenerateParentConstructor(outClassName, childClassName, codedWf);
            classDeclaration = classDeclaration.AddMembers(constructor);

            // The result is normalized here and normalized again with the whole unit in
            // GenerateEntryPointInternal.
            return classDeclaration.NormalizeWhitespace();
        }

        /// <summary>
        /// Emits "public Name() { this.Implementation = () =&gt; { return new NameChild() { ... };
        /// }; }". The initializer entries come from GenerateInitializationArguments.
        /// </summary>
        private static ConstructorDeclarationSyntax GenerateParentConstructor(string className, string childClassName, ICodedWorkflowWithEntryPoint codedWf)
        {
            // One initializer entry per in, non-void out, and in/out argument, in that order.
            var initializations = GenerateInitializationArguments(codedWf);

            // The assignments sit inside the lambda, so the parent's properties are read each time
            // Implementation is invoked, not when the constructor runs.
            return SyntaxFactory
            .ConstructorDeclaration(SyntaxFactory.Identifier(className))
            .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
            .WithBody(SyntaxFactory.Block(SyntaxFactory.SingletonList<StatementSyntax>(
                SyntaxFactory.ExpressionStatement(SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression, SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.ThisExpression(), SyntaxFactory.IdentifierName("Implementation")), SyntaxFactory.ParenthesizedLambdaExpression().WithBlock(SyntaxFactory.Block(SyntaxFactory.SingletonList<StatementSyntax>(
                    SyntaxFactory.ReturnStatement(SyntaxFactory.ObjectCreationExpression(SyntaxFactory.IdentifierName(childClassName)).WithArgumentList(SyntaxFactory.ArgumentList()).WithInitializer(
                       SyntaxFactory.InitializerExpression(SyntaxKind.ObjectInitializerExpression, SyntaxFactory.SeparatedList<ExpressionSyntax>(
                            initializations))))))))))));
        }

        /// <summary>
        /// Collects the object-initializer entries that wire each child property to the parent's
        /// argument of the same name. It returns nodes and comma tokens interleaved.
        /// </summary>
        private static SyntaxNodeOrToken[] GenerateInitializationArguments(ICodedWorkflowWithEntryPoint codedWf)
        {
            List<SyntaxNodeOrToken> res = new();

            // For in arguments the name and type come from argInfo.TypeInfo. For out and in/out
            // arguments the element itself supplies them.
            foreach (var argInfo in codedWf.InArgs)
            {
                res.Add(GeneratePropertyAssigmentSyntax(argInfo.TypeInfo, "InArgument"));
                // A comma follows every entry, including the last one. C# object initializers
                // accept this trailing comma. With no arguments at all the array is empty and the
                // initializer is "{ }".
                res.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            foreach (var argInfo in codedWf.OutArgs)
            {
                // A "void" out entry stands for an entry method with no return value. It gets no
                // property here, matching AddClassProperties, so the two must skip the same
                // entries.
                if (argInfo.TypeName == "void")
                    continue;
                res.Add(GeneratePropertyAssigmentSyntax(argInfo, "OutArgument"));
                res.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            foreach (var argInfo in codedWf.InOutArgs)
            {
                res.Add(GeneratePropertyAssigmentSyntax(argInfo, "InOutArgument"));
                res.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            return res.ToArray();
        }
        /// <summary>
        /// Produces "Name = (this.Name == null ? (Dir&lt;T&gt;)Argument.CreateReference(...,
        /// "Name") : (Dir&lt;T&gt;)Argument.CreateReference(..., "Name"))". Here Dir is InArgument,
        /// OutArgument or InOutArgument. Both branches reference the parent argument under the
        /// property's own name, and the cast restores the typed argument that CreateReference does
        /// not return.
        /// </summary>
        private static AssignmentExpressionSyntax GeneratePropertyAssigmentSyntax(ITypeInfo typeInfo, string argumentDirection)
        {
            // Example for an int in argument named count: "count = (this.count == null ?
            // (InArgument<int>)Argument.CreateReference((Argument)new InArgument<int>(), "count")
            // : (InArgument<int>)Argument.CreateReference((Argument)this.count, "count"))". The
            // null branch references a fresh, unbound argument of the same direction and type in
            // place of a missing parent property.
            return SyntaxFactory.AssignmentExpression(
                SyntaxKind.SimpleAssignmentExpression,
                SyntaxFactory.IdentifierName(typeInfo.IdentifierName),
                SyntaxFactory.ParenthesizedExpression(SyntaxFactory.ConditionalExpression(SyntaxFactory.BinaryExpression(SyntaxKind.EqualsExpression, SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.ThisExpression(), SyntaxFactory.IdentifierName(typeInfo.IdentifierName)), SyntaxFactory.LiteralExpression(SyntaxKind.NullLiteralExpression)), SyntaxFactory.CastExpression(
                    SyntaxFactory.GenericName(SyntaxFactory.Identifier(argumentDirection)).WithTypeArgumentList(SyntaxFactory.TypeArgumentList(SyntaxFactory.SingletonSeparatedList<TypeSyntax>(SyntaxFactory.IdentifierName(typeInfo.TypeName)))),
                    SyntaxFactory.
                        InvocationExpression(SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.IdentifierName("Argument"), SyntaxFactory.IdentifierName("CreateReference")),
                            SyntaxFactory.ArgumentList(
                                SyntaxFactory.SeparatedList<ArgumentSyntax>(
                                    new SyntaxNodeOrToken[]{
                                        SyntaxFactory.Argument(
                                            SyntaxFactory.CastExpression(
                                                SyntaxFactory.IdentifierName("Argument"),
                                                SyntaxFactory.ObjectCreationExpression(
                                                    SyntaxFactory.GenericName(SyntaxFactory.Identifier(argumentDirection))
                                                    .WithTypeArgumentList(
                                                        SyntaxFactory.TypeArgumentList(
                                                            SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                                                                SyntaxFactory.IdentifierName(typeInfo.TypeName)))))
                                                                    .WithArgumentList(
                                                                        SyntaxFactory.ArgumentList()))),
                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                        SyntaxFactory.Argument(SyntaxFactory.LiteralExpression(
                                            SyntaxKind.StringLiteralExpression,
                                            SyntaxFactory.Literal(typeInfo.IdentifierName)))})))),
            SyntaxFactory.CastExpression(
                    SyntaxFactory.GenericName(SyntaxFactory.Identifier(argumentDirection)).WithTypeArgumentList(SyntaxFactory.TypeArgumentList(SyntaxFactory.SingletonSeparatedList<TypeSyntax>(SyntaxFactory.IdentifierName(typeInfo.TypeName)))),
                    SyntaxFactory.
                        InvocationExpression(SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.IdentifierName("Argument"), SyntaxFactory.IdentifierName("CreateReference")),
                            SyntaxFactory.ArgumentList(
                                SyntaxFactory.SeparatedList<ArgumentSyntax>(
                                    new SyntaxNodeOrToken[]{
                                        SyntaxFactory.Argument(
                                            SyntaxFactory.CastExpression(
                                                SyntaxFactory.IdentifierName("Argument"),
                                                SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.ThisExpression(), SyntaxFactory.IdentifierName(typeInfo.IdentifierName)))),
                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                        SyntaxFactory.Argument(SyntaxFactory.LiteralExpression(
                                            SyntaxKind.StringLiteralExpression,
                                            SyntaxFactory.Literal(typeInfo.IdentifierName)))})))))));
        }

        /// <summary>
        /// Emits an auto-property "public Type Name { get; set; }". The type arrives as text, such
        /// as "InArgument&lt;int&gt;", and is placed as one identifier node, so generic brackets
        /// are not parsed here.
        /// </summary>
        private static PropertyDeclarationSyntax GenerateClassProperty(string propertyType, string propertyName)
        {
            return SyntaxFactory
                .PropertyDeclaration(SyntaxFactory.IdentifierName(propertyType), propertyName)
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(
                    SyntaxKind.PublicKeyword)))
                .WithAccessorList(SyntaxFactory.AccessorList(
                    SyntaxFactory.List(
                        new AccessorDeclarationSyntax[] {
                            SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(
                                SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                            SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(
                                SyntaxFactory.Token(SyntaxKind.SemicolonToken)) })));
        }

        /// <summary>
        /// Emits the empty override "protected override void Execute(CodeActivityContext context) {
        /// }". The parameter name "context" is what GenerateActivityArgument, Initialize and the
        /// result setters refer to.
        /// </summary>
        private static MethodDeclarationSyntax GenerateExecuteMethod()
        {
            return SyntaxFactory
                    .MethodDeclaration(
                        SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.VoidKeyword)),
                        "Execute")
                    .WithModifiers(
                        SyntaxFactory.TokenList(
                            new[]
                                {
                                    SyntaxFactory.Token(SyntaxKind.ProtectedKeyword), SyntaxFactory.Token(SyntaxKind.OverrideKeyword),
                                }))
                    .WithParameterList(
                        SyntaxFactory.ParameterList(
                            SyntaxFactory.SingletonSeparatedList(
                                SyntaxFactory.Parameter(SyntaxFactory.Identifier("context"))
                                    .WithType(SyntaxFactory.IdentifierName("CodeActivityContext")))))
                    .WithBody(SyntaxFactory.Block());
        }


        /// <summary>
        /// Appends "var codedWorkflow = new global::Namespace.ClassName();" to the Execute body.
        /// </summary>
        private static MethodDeclarationSyntax AddDeclareWorkflow(
            MethodDeclarationSyntax methodDeclaration,
            ICodedWorkflowWithEntryPoint codedWf)
        {
            // With an empty namespace the type becomes "global::ClassName". Otherwise
            // GetQualifiedName joins "global::Namespace" and the class name. Either way the global
            // prefix keeps the workflow type from resolving against the generated namespace.
            var declareWorkflowSyntax = SyntaxFactory
                .LocalDeclarationStatement(
                    SyntaxFactory.VariableDeclaration(SyntaxFactory.IdentifierName("var"))
                        .WithVariables(
                            SyntaxFactory.SingletonSeparatedList(
                                SyntaxFactory.VariableDeclarator(SyntaxFactory.Identifier("codedWorkflow"))
                                    .WithInitializer(
                                        SyntaxFactory.EqualsValueClause(
                                            SyntaxFactory.ObjectCreationExpression(string.IsNullOrEmpty(codedWf.ClassNamespace) ? SyntaxFactory.IdentifierName("global::" + codedWf.ClassName) : GetQualifiedName("global::" + codedWf.ClassNamespace, codedWf.ClassName))
                                                .WithArgumentList(SyntaxFactory.ArgumentList()))))));

            // AddStatements appends to the end, so this must run on the fresh, empty body to stay
            // the first statement.
            return methodDeclaration.WithBody(methodDeclaration.Body.AddStatements(declareWorkflowSyntax));
        }

        /// <summary>
        /// Appends "CodedWorkflowHelper.Initialize(codedWorkflow, context);". It reads the local
        /// declared by AddDeclareWorkflow, so it must be added after it.
        /// </summary>
        private static MethodDeclarationSyntax AddInitializeWorkflow(
            MethodDeclarationSyntax methodDeclaration)
        {
            var initializeSyntax = SyntaxFactory
                .ExpressionStatement(
                    SyntaxFactory.InvocationExpression(
                        SyntaxFactory.MemberAccessExpression(
                            SyntaxKind.SimpleMemberAccessExpression,
                            SyntaxFactory.IdentifierName("CodedWorkflowHelper"),
                            SyntaxFactory.IdentifierName("Initialize")))
                    .WithArgumentList(
                        SyntaxFactory.ArgumentList(
                            SyntaxFactory.SeparatedList<ArgumentSyntax>(
                                new SyntaxNodeOrToken[]{
                                    SyntaxFactory.Argument(SyntaxFactory.IdentifierName("codedWorkflow")),
                                    SyntaxFactory.Token(SyntaxKind.CommaToken),
                                    SyntaxFactory.Argument(SyntaxFactory.IdentifierName("context")),}))));

            return methodDeclaration.WithBody(
                methodDeclaration.Body.AddStatements(initializeSyntax));
        }

        /// <summary>
        /// For the name "count" this yields the argument "count.Get(context)", which reads the
        /// child's argument property from the activity context.
        /// </summary>
        private static ArgumentSyntax GenerateActivityArgument(string identifierName)
        {
            return
                SyntaxFactory
                .Argument(SyntaxFactory.InvocationExpression(
                    SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression,
                        SyntaxFactory.IdentifierName(identifierName), SyntaxFactory.IdentifierName("Get")))
                .WithArgumentList(SyntaxFactory.ArgumentList(
                    SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(SyntaxFactory.IdentifierName("context"))))));
        }

        /// <summary>
        /// The entry method's parameters are passed positionally, in OrderedEntryPointArgs
        /// order. Each name must equal an argument property name on the child.
        /// </summary>
        private static ArgumentListSyntax GenerateActivityArguments(ICodedWorkflowWithEntryPoint codedWf)
        {
            // Select is lazy. Count and ElementAt below re-enumerate it on each pass, and the
            // order follows OrderedEntryPointArgs.
            var arguments = codedWf.OrderedEntryPointArgs.Select(a => a.Name);

            List<SyntaxNodeOrToken> argSyntaxes = new List<SyntaxNodeOrToken>();

            // Example with names a and b: the list becomes "a.Get(context)", comma,
            // "b.Get(context)". A comma is added only between items. With no parameters the list
            // is "()".
            for (int i = 0; i < arguments.Count(); i++)
            {
                argSyntaxes.Add(GenerateActivityArgument(arguments.ElementAt(i)));

                if (i < arguments.Count() - 1)
                {
                    argSyntaxes.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
                }
            }

            return
                SyntaxFactory
                .ArgumentList(
                    SyntaxFactory.SeparatedList<ArgumentSyntax>(argSyntaxes.ToArray()));
        }

        /// <summary>
        /// Emits "CodedWorkflowHelper.RunWithExceptionHandling(before, body, after)". The three
        /// lambdas are passed positionally in that order, and the body lambda returns the
        /// dictionary of outputs or null.
        /// </summary>
        private InvocationExpressionSyntax GenerateRunWithExceptionHandlingDeclaration(
            ICodedWorkflowWithEntryPoint codedWf,
            bool hasVoidReturn)
        {
            var args = new List<SyntaxNodeOrToken>();
            // The same relative path is baked as a string literal into both the Before and the
            // After context.
            var relativeFilePath = Path.GetRelativePath(_project.ProjectDirectory, codedWf.FilePath);

            // Before takes no parameters, the body returns a value, and After takes two
            // parameters. The order here fixes which lambda lands in which parameter.
            args.Add(GenerateBeforeMethodInvocation(relativeFilePath));
            args.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));

            args.Add(GenerateActivityExecuteMethodInvocation(codedWf, hasVoidReturn));
            args.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));

            args.Add(GenerateAfterMethodInvocation(relativeFilePath));

            return
                SyntaxFactory.InvocationExpression(
                    SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.IdentifierName("CodedWorkflowHelper"), SyntaxFactory.IdentifierName("RunWithExceptionHandling")))
                .WithArgumentList(
                    SyntaxFactory.ArgumentList(
                        SyntaxFactory.SeparatedList<ArgumentSyntax>(args)));
        }

        /// <summary>
        /// Emits "codedWorkflow.EntryMethod(arg1.Get(context), ...)", naming the entry method from
        /// codedWf.EntryPointMethodName.
        /// </summary>
        private static InvocationExpressionSyntax GenerateActivityInvocation(
            ICodedWorkflowWithEntryPoint codedWf)
        {
            return
                SyntaxFactory
                    .InvocationExpression(
                        SyntaxFactory.MemberAccessExpression(
                            SyntaxKind.SimpleMemberAccessExpression,
                            SyntaxFactory.IdentifierName("codedWorkflow"),
                            SyntaxFactory.IdentifierName(codedWf.EntryPointMethodName)))
                    .WithArgumentList(
                        GenerateActivityArguments(codedWf));
        }

        /// <summary>
        /// Builds the body lambda passed to RunWithExceptionHandling. It calls the entry method and
        /// either packs its outputs into a string-keyed dictionary, named newResult, or returns
        /// null.
        /// </summary>
        private static ArgumentSyntax GenerateActivityExecuteMethodInvocation(
            ICodedWorkflowWithEntryPoint codedWf, bool hasVoidReturn)
        {
            var invocation = GenerateActivityInvocation(codedWf);

            var codeBlock = SyntaxFactory.Block();
            // Any in/out argument, or more than one out entry, means the method returns several
            // values. Each is then read as a member of the returned value that shares its
            // argument's name.
            if (codedWf.InOutArgs.Any() ||
                codedWf.OutArgs.Count() > 1)
            {
                var methodCallAssign = AssignInvocationToResult(invocation);

                var constructOutputs = GenerateResultDictionaryWithMultipleOuts(codedWf, "newResult");

                var returnSyntax = GetSimpleReturnStatement("newResult");

                codeBlock = codeBlock.AddStatements(methodCallAssign, constructOutputs, returnSyntax);
            }
            else
            {
                // Reached with no in/out arguments and at most one out entry. The single non-void
                // case reads OutArgs.First(), so OutArgs must hold an entry here. The returned
                // value itself is stored under that argument's name.
                if (!hasVoidReturn)
                {
                    var methodCallAssign = AssignInvocationToResult(invocation);
                    var constructOutputs = GenerateResultDictionaryWithOneOutput(codedWf.OutArgs.First().IdentifierName, "newResult");
                    var returnSyntax = GetSimpleReturnStatement("newResult");
                    codeBlock = codeBlock.AddStatements(methodCallAssign, constructOutputs, returnSyntax);
                }
                else
                {
                    // With a void return the call runs as a plain statement, and the lambda
                    // returns null, so the caller has no outputs to copy.
                    var returnSyntax = GetNullReturnStatement();

                    codeBlock = codeBlock.AddStatements(SyntaxFactory.ExpressionStatement(invocation),
                        returnSyntax);
                }
            }

            // The statements are wrapped as "() => { ... }", so RunWithExceptionHandling decides
            // when the call runs, between the Before and After hooks.
            var arg =
                SyntaxFactory.Argument(
                    SyntaxFactory.ParenthesizedLambdaExpression()
                        .WithBlock(codeBlock));

            return arg;
        }

        /// <summary>
        /// Emits "var newResult = new System.Collections.Generic.Dictionary&lt;string, object&gt; {
        /// {"Out1", result.Out1}, ..., {"Io", result.Io}, };". Out entries come first, then in/out
        /// entries.
        /// </summary>
        private static LocalDeclarationStatementSyntax GenerateResultDictionaryWithMultipleOuts(ICodedWorkflowWithEntryPoint codedWf, string resultIdenfierName)
        {
            List<SyntaxNodeOrToken> resultInitializerKeyPairs = new();
            // Unlike the property builders, this loop does not skip "void" out entries.
            foreach (var outArg in codedWf.OutArgs)
            {
                var outInitializer = GetResultKeyPairSetter(outArg.IdentifierName);
                resultInitializerKeyPairs.Add(outInitializer);
                resultInitializerKeyPairs.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            // Each pair is followed by a comma, and C# collection initializers accept the trailing
            // one.
            foreach (var inOutArg in codedWf.InOutArgs)
            {
                var inOutInitializer = GetResultKeyPairSetter(inOutArg.IdentifierName);
                resultInitializerKeyPairs.Add(inOutInitializer);
                resultInitializerKeyPairs.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }

            // The generic name is written as one identifier,
            // "System.Collections.Generic.Dictionary", which prints verbatim, so no extra using is
            // needed.
            return SyntaxFactory.LocalDeclarationStatement(
                    SyntaxFactory.VariableDeclaration(
                        SyntaxFactory.IdentifierName("var"))
                    .WithVariables(
                        SyntaxFactory.SingletonSeparatedList(
                            SyntaxFactory.VariableDeclarator(SyntaxFactory.Identifier(resultIdenfierName))
                                .WithInitializer(
                                    SyntaxFactory.EqualsValueClause(
                                        SyntaxFactory.ObjectCreationExpression(
                                        SyntaxFactory.GenericName(
                                                SyntaxFactory.Identifier("System.Collections.Generic.Dictionary"))
                                            .WithTypeArgumentList(
                                                SyntaxFactory.TypeArgumentList(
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
                                                SyntaxFactory.SeparatedList<ExpressionSyntax>(resultInitializerKeyPairs))))))));
        }

        /// <summary>
        /// Emits "return name;". The callers here pass "newResult".
        /// </summary>
        private static ReturnStatementSyntax GetSimpleReturnStatement(string identifierName)
        {
            return SyntaxFactory.ReturnStatement(SyntaxFactory.IdentifierName(identifierName));
        }

        /// <summary>
        /// Emits "return null;", used when the entry method has no return value.
        /// </summary>
        private static ReturnStatementSyntax GetNullReturnStatement()
        {
            return SyntaxFactory.ReturnStatement(SyntaxFactory.LiteralExpression(SyntaxKind.NullLiteralExpression));
        }

        /// <summary>
        /// For the output "total" this emits "var newResult = new
        /// System.Collections.Generic.Dictionary&lt;string, object&gt; { { "total", result } };".
        /// The key must equal the name that GenerateResultSetter later looks up.
        /// </summary>
        private static LocalDeclarationStatementSyntax GenerateResultDictionaryWithOneOutput(
            string outputArgIdentifierName,
            string resultIdentifierName)
        {
            return SyntaxFactory.LocalDeclarationStatement(
                    SyntaxFactory.VariableDeclaration(
                        SyntaxFactory.IdentifierName("var"))
                    .WithVariables(
                SyntaxFactory
                            .SingletonSeparatedList(
                                SyntaxFactory.VariableDeclarator(SyntaxFactory.Identifier(resultIdentifierName))
                                .WithInitializer(
                                    SyntaxFactory.EqualsValueClause(
                                    SyntaxFactory.ObjectCreationExpression(
                                    SyntaxFactory.GenericName(
                                            SyntaxFactory.Identifier("System.Collections.Generic.Dictionary"))
                                        .WithTypeArgumentList(
                                            SyntaxFactory.TypeArgumentList(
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
        }

        /// <summary>
        /// For "total" this yields the element initializer "{ "total", result.total }". The key and
        /// the member name are the same identifier.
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
                        SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, SyntaxFactory.IdentifierName("result"), SyntaxFactory.IdentifierName(identifierName))}));
        }

        /// <summary>
        /// Emits "() =&gt; { if (codedWorkflow is IBeforeAfterRun codedWorkflowWithBeforeAfter) {
        /// codedWorkflowWithBeforeAfter.Before(new BeforeRunContext { RelativeFilePath = "..." });
        /// } }". Workflows that lack the interface skip the hook.
        /// </summary>
        private static ArgumentSyntax GenerateBeforeMethodInvocation(string relativeFilePath)
        {
            return
                SyntaxFactory.Argument(
                    SyntaxFactory.ParenthesizedLambdaExpression()
                    .WithBlock(
                        SyntaxFactory.Block(new StatementSyntax[]{
                            SyntaxFactory.IfStatement(
                                SyntaxFactory.IsPatternExpression(
                                    SyntaxFactory.IdentifierName("codedWorkflow"),
                                    SyntaxFactory.DeclarationPattern(
                                        SyntaxFactory.IdentifierName("IBeforeAfterRun"),
                                        SyntaxFactory.SingleVariableDesignation(SyntaxFactory.Identifier("codedWorkflowWithBeforeAfter")))),
                                SyntaxFactory.Block(
                                    SyntaxFactory.SingletonList<StatementSyntax>(
                                        SyntaxFactory.ExpressionStatement(
                                            SyntaxFactory.InvocationExpression(
                                                SyntaxFactory.MemberAccessExpression(
                                                    SyntaxKind.SimpleMemberAccessExpression,
                                                    SyntaxFactory.IdentifierName("codedWorkflowWithBeforeAfter"),
                                                    SyntaxFactory.IdentifierName("Before")))
                                            .WithArgumentList(
                                                SyntaxFactory.ArgumentList(
                                                    SyntaxFactory.SingletonSeparatedList<ArgumentSyntax>(
                                                        SyntaxFactory.Argument(
                                                            SyntaxFactory.ObjectCreationExpression(SyntaxFactory.IdentifierName("BeforeRunContext"))
                                                            .WithArgumentList(
                                                                SyntaxFactory.ArgumentList())
                                                            .WithInitializer(
                                                                SyntaxFactory.InitializerExpression(
                                                                    SyntaxKind.ObjectInitializerExpression,
                                                                    SyntaxFactory.SingletonSeparatedList<ExpressionSyntax>(
                                                                        SyntaxFactory.AssignmentExpression(
                                                                            SyntaxKind.SimpleAssignmentExpression,
                                                                            SyntaxFactory.IdentifierName("RelativeFilePath"),
                                                                            SyntaxFactory.LiteralExpression(
                                                                                SyntaxKind.StringLiteralExpression,
                                                                                SyntaxFactory.Literal(relativeFilePath ?? ""))))))))))))))})));
        }

        /// <summary>
        /// Emits "(exception, outArgs) =&gt; { if (codedWorkflow is IBeforeAfterRun
        /// codedWorkflowWithBeforeAfter) { codedWorkflowWithBeforeAfter.After(new AfterRunContext {
        /// RelativeFilePath = "...", Exception = exception }); } }". The outArgs parameter is
        /// accepted but not passed on.
        /// </summary>
        private static ArgumentSyntax GenerateAfterMethodInvocation(string relativeFilePath)
        {
            return
                SyntaxFactory.Argument(
                    SyntaxFactory.ParenthesizedLambdaExpression()
                        .WithParameterList(
                            SyntaxFactory.ParameterList(
                                SyntaxFactory.SeparatedList<ParameterSyntax>(
                                    new SyntaxNodeOrToken[] {
                                        SyntaxFactory.Parameter(
                                            SyntaxFactory.Identifier("exception")),
                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                        SyntaxFactory.Parameter(SyntaxFactory.Identifier("outArgs"))
                                    })))
                    .WithBlock(
                        SyntaxFactory.Block(new StatementSyntax[]{
                            SyntaxFactory.IfStatement(
                                SyntaxFactory.IsPatternExpression(
                                    SyntaxFactory.IdentifierName("codedWorkflow"),
                                    SyntaxFactory.DeclarationPattern(
                                        SyntaxFactory.IdentifierName("IBeforeAfterRun"),
                                        SyntaxFactory.SingleVariableDesignation(SyntaxFactory.Identifier("codedWorkflowWithBeforeAfter")))),
                                SyntaxFactory.Block(
                                    SyntaxFactory.SingletonList<StatementSyntax>(
                                        SyntaxFactory.ExpressionStatement(
                                            SyntaxFactory.InvocationExpression(
                                                SyntaxFactory.MemberAccessExpression(
                                                    SyntaxKind.SimpleMemberAccessExpression,
                                                    SyntaxFactory.IdentifierName("codedWorkflowWithBeforeAfter"),
                                                    SyntaxFactory.IdentifierName("After")))
                                            .WithArgumentList(
                                                SyntaxFactory.ArgumentList(
                                                    SyntaxFactory.SingletonSeparatedList<ArgumentSyntax>(
                                                        SyntaxFactory.Argument(
                                                            SyntaxFactory.ObjectCreationExpression(SyntaxFactory.IdentifierName("AfterRunContext"))
                                                            .WithArgumentList(
                                                                SyntaxFactory.ArgumentList())
                                                            .WithInitializer(
                                                                SyntaxFactory.InitializerExpression(
                                                                    SyntaxKind.ObjectInitializerExpression,
                                                                    SyntaxFactory.SeparatedList<ExpressionSyntax>(
                                                                        new SyntaxNodeOrToken[]{
                                                                            SyntaxFactory.AssignmentExpression(
                                                                                SyntaxKind.SimpleAssignmentExpression,
                                                                                SyntaxFactory.IdentifierName("RelativeFilePath"),
                                                                                SyntaxFactory.LiteralExpression(
                                                                                    SyntaxKind.StringLiteralExpression,
                                                                                    SyntaxFactory.Literal(relativeFilePath))),
                                                                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                                                                        SyntaxFactory.AssignmentExpression(
                                                                            SyntaxKind.SimpleAssignmentExpression,
                                                                            SyntaxFactory.IdentifierName("Exception"),
                                                                            SyntaxFactory.IdentifierName("exception"))})))))))))))})));
        }

        /// <summary>
        /// Emits "var result = &lt;expression&gt;;". It is used both inside the body lambda and in
        /// Execute, and each later read of "result" refers to the declaration in its own scope.
        /// </summary>
        private static LocalDeclarationStatementSyntax AssignInvocationToResult(ExpressionSyntax invokationExpression)
        {
            return SyntaxFactory.LocalDeclarationStatement(
                        SyntaxFactory.VariableDeclaration(
                            SyntaxFactory.IdentifierName("var"),
                            SyntaxFactory.SeparatedList<VariableDeclaratorSyntax>(
                                new SyntaxNodeOrToken[]{
                                        SyntaxFactory.VariableDeclarator(
                                            SyntaxFactory.Identifier("result"),
                                            null,
                                            SyntaxFactory.EqualsValueClause(invokationExpression))})));
        }

        /// <summary>
        /// Adds one using directive per distinct entry from the fixed set plus the workflow's
        /// usings. The HashSet drops exact duplicates, and the directives follow the set's
        /// enumeration order.
        /// </summary>
        private static CompilationUnitSyntax AddUsings(CompilationUnitSyntax compilationUnit, IEnumerable<string> usings)
        {
            // The generated code needs these namespaces whether or not the workflow lists them:
            // Activity types, CodedWorkflowHelper, the run contexts and IBeforeAfterRun.
            var allUsings = new HashSet<string>()
            {
                "System",
                "System.Activities",
                "UiPath.CodedWorkflows",
                "UiPath.CodedWorkflows.Utils"
            };
            // Null entries would throw in the predicate, but empty strings are dropped so that
            // ParseName never receives an empty name.
            allUsings.UnionWith(usings.Where(u => !string.IsNullOrEmpty(u)));

            foreach (var usingItem in allUsings)
            {
                // An entry whose "static" stands as a keyword, not inside a name, becomes a static
                // using, named by the text after it. For example, "static System.Math" becomes
                // "using static System.Math;".
                var staticTypeName = usingItem.GetStaticUsingTypeName();
                if (staticTypeName != null)
                {
                    // The static using is tagged with Simplifier.Annotation and marked static with
                    // the keyword. Its name is the type name extracted by GetStaticUsingTypeName,
                    // not the raw entry.
                    var staticUsingSyntax =
                        SyntaxFactory.UsingDirective(
                            SyntaxFactory.ParseName(staticTypeName))
                                .WithAdditionalAnnotations(Simplifier.Annotation)
                                .WithStaticKeyword(SyntaxFactory.Token(SyntaxKind.StaticKeyword));

                    compilationUnit = compilationUnit.AddUsings(staticUsingSyntax);
                }
                else
                {
                    // An ordinary entry is parsed as a name as is, for example "System.Linq"
                    // becomes "using System.Linq;".
                    var usingSyntax = SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(usingItem));
                    compilationUnit = compilationUnit.AddUsings(usingSyntax);
                }
            }

            return compilationUnit;
        }
        
        /// <summary>
        /// Appends the run call to Execute. When the entry method returns values, it stores the
        /// call's dictionary in "result" and sets each out and in/out argument from it.
        /// </summary>
        private MethodDeclarationSyntax PopulateExecuteMethod(ICodedWorkflowWithEntryPoint codedWf, MethodDeclarationSyntax executeMethod)
        {
            // Void means exactly one out entry whose type is "void". For example, OutArgs = [void]
            // gives true, while [int] or an empty list gives false.
            var hasVoidReturn = codedWf.OutArgs.Count() == 1 && codedWf.OutArgs.First().TypeName == "void";
            var invokeCodedWorkflow = GenerateRunWithExceptionHandlingDeclaration(
                codedWf,
                hasVoidReturn);

            if (!hasVoidReturn)
            {
                // Emits "var result = CodedWorkflowHelper.RunWithExceptionHandling(...);". The
                // setters below read their keys from this local.
                var assignResult = AssignInvocationToResult(invokeCodedWorkflow);

                executeMethod = executeMethod.AddBodyStatements(assignResult);

                // One "Name.Set(context, (T)result["Name"]);" per out entry, in the same order the
                // dictionary was filled.
                foreach (var outArg in codedWf.OutArgs)
                {
                    var resultSet = GenerateResultSetter(outArg);

                    executeMethod = executeMethod.AddBodyStatements(SyntaxFactory.ExpressionStatement(resultSet));
                }

                // In/out arguments are written back the same way, after the out arguments.
                foreach (var inoutArg in codedWf.InOutArgs)
                {
                    var resultSet = GenerateResultSetter(inoutArg);
                    executeMethod = executeMethod.AddBodyStatements(SyntaxFactory.ExpressionStatement(resultSet));
                }
            }
            else
            {
                // With a void entry method the run call is a bare statement and no arguments are
                // set.
                executeMethod = executeMethod.AddBodyStatements(SyntaxFactory.ExpressionStatement(invokeCodedWorkflow));
            }

            return executeMethod;
        }

        /// <summary>
        /// For an int argument named total this emits "total.Set(context, (int)result["total"])".
        /// The cast is needed because the dictionary values are object, and the key must match the
        /// dictionary's key.
        /// </summary>
        private static InvocationExpressionSyntax GenerateResultSetter(ITypeInfo argumentTypeInfo)
        {
            var contextIdentifier = SyntaxFactory.IdentifierName("context");
            var resultIdentifier = SyntaxFactory.IdentifierName("result");

            var typeCast = SyntaxFactory.CastExpression(SyntaxFactory.IdentifierName(argumentTypeInfo.TypeName), SyntaxFactory.ElementAccessExpression(resultIdentifier).
                WithArgumentList(SyntaxFactory.BracketedArgumentList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(argumentTypeInfo.IdentifierName)))))));

            var declarationExpression = SyntaxFactory.InvocationExpression(SyntaxFactory.MemberAccessExpression(
                SyntaxKind.SimpleMemberAccessExpression,
                SyntaxFactory.IdentifierName(argumentTypeInfo.IdentifierName),
                SyntaxFactory.IdentifierName("Set")),
                SyntaxFactory.ArgumentList(
                    SyntaxFactory.SeparatedList(
                        new[]
                        {
                            SyntaxFactory.Argument(contextIdentifier),
                            SyntaxFactory.Argument(typeCast),
                        })));

            return declarationExpression;
        }


        /// <summary>
        /// Adds "public InArgument&lt;T&gt; Name { get; set; }", plus an initializer when the
        /// workflow declares a default value.
        /// </summary>
        private static ClassDeclarationSyntax AddInputArgClassMember(ClassDeclarationSyntax classDeclaration, string typeName, string identifierName, string value = null)
        {
            PropertyDeclarationSyntax propertySyntax = GenerateClassProperty("InArgument<" + typeName + ">", identifierName);

            // A null value means no default, so no initializer is added.
            if(value != null)
            {
                // The default value text is inserted unparsed into a constructor call. For
                // example, type int with value "5" gives "new InArgument<int>(5)".
                var equalsClause = SyntaxFactory.EqualsValueClause(
                    SyntaxFactory.ParseExpression(
                                $"new InArgument<{typeName}>({value});"));

                propertySyntax = propertySyntax.WithInitializer(equalsClause);
            }

            return classDeclaration.AddMembers(propertySyntax);
        }

        /// <summary>
        /// Adds a plain get/set auto-property whose type is the given text.
        /// </summary>
        private static ClassDeclarationSyntax AddClassMembers(ClassDeclarationSyntax classDeclaration, string typeName, string identifierName)
        {
            PropertyDeclarationSyntax propertySyntax = GenerateClassProperty(typeName, identifierName);

            return classDeclaration.AddMembers(propertySyntax);
        }

        /// <summary>
        /// Shared by both classes, so the outer and inner classes declare the same properties in
        /// the same order: in, then non-void out, then in/out.
        /// </summary>
        private static ClassDeclarationSyntax AddClassProperties(ClassDeclarationSyntax classDeclaration, string className, ICodedWorkflowWithEntryPoint codedWf)
        {
            foreach (var argInfo in codedWf.InArgs)
            {
                // In arguments read their type and name through TypeInfo and also carry
                // DefaultValueExpression. Out and in/out entries have no default.
                classDeclaration = AddInputArgClassMember(classDeclaration, argInfo.TypeInfo.TypeName, argInfo.TypeInfo.IdentifierName, argInfo.DefaultValueExpression);
            }

            foreach(var argInfo in codedWf.OutArgs)
            {
                // Skipped here and in GenerateInitializationArguments, so no property exists for a
                // void return.
                if (argInfo.TypeName == "void")
                    continue;

                classDeclaration = AddClassMembers(classDeclaration, $"OutArgument<{argInfo.TypeName}>", argInfo.IdentifierName);
            }

            foreach (var argInfo in codedWf.InOutArgs)
            {
                classDeclaration = AddClassMembers(classDeclaration, $"InOutArgument<{argInfo.TypeName}>", argInfo.IdentifierName);
            }

            return classDeclaration;
        }

        /// <summary>
        /// Emits "public Name() { DisplayName = "ClassName"; }". A null ClassName becomes an empty
        /// display name.
        /// </summary>
        private static ConstructorDeclarationSyntax GenerateConstructorDeclaration(string className, ICodedWorkflowWithEntryPoint codedWf)
        {
            return SyntaxFactory.ConstructorDeclaration(SyntaxFactory.Identifier(className))
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                .WithBody(SyntaxFactory.Block(SyntaxFactory.SingletonList<StatementSyntax>(
                                            SyntaxFactory.ExpressionStatement(
                                                SyntaxFactory.AssignmentExpression(
                                                SyntaxKind.SimpleAssignmentExpression,
                                                SyntaxFactory.IdentifierName("DisplayName"),
                                                SyntaxFactory.LiteralExpression(
                                                    SyntaxKind.StringLiteralExpression,
                                                    SyntaxFactory.Literal(codedWf.ClassName ?? ""))))
                ))
                                                
            );
        }

        /// <summary>
        /// Joins the namespace and class name as a QualifiedName. An empty namespace yields the
        /// bare class name. The namespace text, including any dots or "global::", is kept as one
        /// identifier.
        /// </summary>
        private static NameSyntax GetQualifiedName(string wfClassnamespace, string wfClassname)
        {
            return
                !string.IsNullOrEmpty(wfClassnamespace)
                    ? SyntaxFactory.QualifiedName(
                        SyntaxFactory.IdentifierName(wfClassnamespace),
                        SyntaxFactory.IdentifierName(wfClassname))
                    : (NameSyntax)SyntaxFactory.IdentifierName(wfClassname);
        }

        /// <summary>
        /// Example: "MainEntry" gives "MainEntryChild".
        /// </summary>
        private static string GetChildActivityName(string className)
        {
            return className + "Child";
        }
    }
}
