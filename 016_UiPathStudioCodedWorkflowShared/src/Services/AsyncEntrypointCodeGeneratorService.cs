/*
 * Builds, with Roslyn syntax factories, an internal wrapper class that runs a coded workflow's
 * entry point as an asynchronous activity. CreateChildClassDeclaration combines base-class helpers
 * with an ExecuteAsync override. That override creates the workflow, initializes it with the
 * activity context, invokes the entry point, stores outputs in a local named newResult, and
 * returns a callback that copies them onto the end context. IsVoid decides which of these steps
 * are emitted.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Services
{
    internal class AsyncEntrypointCodeGeneratorService : BaseEntrypointCodeGeneratorService, IEntrypointCodeGeneratorServiceV2
    {
        public AsyncEntrypointCodeGeneratorService(IFileSystem fileSystem, ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService, ICodedWorkflowFileSystemService codedWorkflowFileSystemService) 
            : base(fileSystem, codedWorkflowDirectoryProviderService, codedWorkflowFileSystemService)
        {
        }

        /// <summary>
        /// Each get builds a new set, so changes a caller makes never carry over to later reads.
        /// </summary>
        protected override HashSet<string> TemplateUsings => new HashSet<string>()
            {
                "System",
                "System.Activities",
                "UiPath.CodedWorkflows",
                "UiPath.CodedWorkflows.Utils",
                "System.Threading",
                "System.Threading.Tasks",
            };

        /// <summary>
        /// Both the short and the fully qualified spelling of Task appear, since a string set
        /// matches only the exact text it holds.
        /// </summary>
        protected override HashSet<string> GetFilteredOutputTypes => new HashSet<string>()
        {
            "void",
            "Task",
            "System.Threading.Tasks.Task"
        };

        /// <summary>
        /// Maps both spellings of CancellationToken to cancellationToken, the parameter name
        /// CreateBeginExecuteMethod declares on the generated ExecuteAsync; renaming either side
        /// alone breaks that match.
        /// </summary>
        protected override Dictionary<string, string> GetFilteredInputTypes => new Dictionary<string, string>()
        {
            { "CancellationToken", "cancellationToken" },
            { "System.Threading.CancellationToken", "cancellationToken" }
        };

        /// <summary>
        /// Void only when there is exactly one out argument and it is void or its type name is a
        /// Task; a single out argument of type Task gives true, while two out arguments give false
        /// even if one is void.
        /// </summary>
        protected override bool IsVoid(ICodedWorkflowWithEntryPoint codedWf)
        {
            return codedWf.OutArgs.Count() == 1 && (codedWf.OutArgs.First().IsVoid() || codedWf.OutArgs.First().TypeName().IsTask());
        }

        protected override ClassDeclarationSyntax CreateChildClassDeclaration(ICodedWorkflowWithEntryPoint codedWf, GenerateCodeOptions codeOptions, string outClassName)
        {
            var classDeclaration = SyntaxFactory.ClassDeclaration(outClassName);

            classDeclaration = AddClassProperties(classDeclaration, codedWf);

            // Declares the class internal and derived from AsyncTaskCodedWorkflowActivity, whose
            // ExecuteAsync is overridden by the member added here.
            classDeclaration = classDeclaration
                .AddMembers(GenerateConstructorDeclaration(outClassName, codedWf))
                .AddMembers(CreateBeginExecuteMethod(codedWf))
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.InternalKeyword)))
                .WithBaseList(SyntaxFactory.BaseList(SyntaxFactory.SingletonSeparatedList<BaseTypeSyntax>(
                    SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName("UiPath.CodedWorkflows.AsyncTaskCodedWorkflowActivity"))
                )));

            var attributeList = SyntaxFactory.AttributeList(
                SyntaxFactory.SingletonSeparatedList<AttributeSyntax>(
                    SyntaxFactory.Attribute(
                        SyntaxFactory.IdentifierName("System.ComponentModel.Browsable"),
                        SyntaxFactory.AttributeArgumentList(
                            SyntaxFactory.SingletonSeparatedList(
                                SyntaxFactory.AttributeArgument(
                                    SyntaxFactory.LiteralExpression(SyntaxKind.FalseLiteralExpression)
                                )
                            )
                        )
                    )
                )
            );
            
            // WithAttributeLists replaces rather than appends, so any class-level attributes set
            // before this call are dropped and Browsable(false) is the only one.
            classDeclaration = classDeclaration.WithAttributeLists(SyntaxFactory.SingletonList(attributeList));

            return classDeclaration;
        }

        /// <summary>
        /// Emits protected override async Task&lt;Action&lt;AsyncCodeActivityContext&gt;&gt;
        /// ExecuteAsync(context, cancellationToken); IsVoid is evaluated once, and the same flag
        /// drives both the invocation statement and the returned callback so they agree.
        /// </summary>
        private MethodDeclarationSyntax CreateBeginExecuteMethod(ICodedWorkflowWithEntryPoint codedWf)
        {
            var methodName = "ExecuteAsync";
            var contextParameter = CreateParameter("context", "AsyncCodeActivityContext");
            var cancellationTokenParameter = CreateParameter("cancellationToken", "System.Threading.CancellationToken");

            var methodBody = CreateBeginExecuteMethodBody(codedWf, IsVoid(codedWf));

            return SyntaxFactory.MethodDeclaration(
                    SyntaxFactory.ParseTypeName($"Task<Action<AsyncCodeActivityContext>>"),
                    methodName)
                .WithModifiers(
                    SyntaxFactory.TokenList(
                        SyntaxFactory.Token(SyntaxKind.ProtectedKeyword),
                        SyntaxFactory.Token(SyntaxKind.OverrideKeyword),
                        SyntaxFactory.Token(SyntaxKind.AsyncKeyword)
                    )
                )
                .WithParameterList(SyntaxFactory.ParameterList(
                    SyntaxFactory.SeparatedList(new[] { contextParameter, cancellationTokenParameter })
                ))
                .WithBody(methodBody);
        }

        static ParameterSyntax CreateParameter(string name, string typeName)
        {
            return SyntaxFactory.Parameter(SyntaxFactory.Identifier(name))
                .WithType(SyntaxFactory.ParseTypeName(typeName));
        }

        /// <summary>
        /// The statements depend on this order: codedWorkflow must be declared before Initialize
        /// uses it, the invocation must run before its outputs are stored in newResult, and the
        /// returned callback reads newResult last.
        /// </summary>
        private BlockSyntax CreateBeginExecuteMethodBody(ICodedWorkflowWithEntryPoint codedWf, bool hasReturnVoid)
        {
            return SyntaxFactory.Block(
                GetDeclareWorkflow(codedWf),
                GetInitializeWorkflow(),
                CreateInvokeEntrypointMethod(codedWf, hasReturnVoid),
                StoreOutputsArguments(codedWf),
                CreateReturnLambdaSyntax(codedWf, hasReturnVoid)
            );
        }

        /// <summary>
        /// For a non-void entry point, each out argument and then each in/out argument gets a
        /// setter copying from newResult onto endContext; for a void one the lambda's block is
        /// empty.
        /// </summary>
        private static ReturnStatementSyntax CreateReturnLambdaSyntax(ICodedWorkflowWithEntryPoint codedWf, bool hasVoidReturn)
        {
            var blockSyntax = SyntaxFactory.Block();
            if (!hasVoidReturn)
            {
                foreach (var outArg in codedWf.OutArgs)
                {
                    var resultSetter = GenerateResultSetter(outArg, "endContext", "newResult");
                    blockSyntax = blockSyntax.AddStatements(SyntaxFactory.ExpressionStatement(resultSetter));
                }
                foreach (var inOutArg in codedWf.InOutArgs)
                {
                    var resultSetter = GenerateResultSetter(inOutArg, "endContext", "newResult");
                    blockSyntax = blockSyntax.AddStatements(SyntaxFactory.ExpressionStatement(resultSetter));
                }
            }
            return SyntaxFactory.ReturnStatement(SyntaxFactory.SimpleLambdaExpression(
                SyntaxFactory.Parameter(SyntaxFactory.Identifier("endContext")), blockSyntax));
        }

        /// <summary>
        /// "var codedWorkflow = new Namespace.Class();": the instance the entry point is invoked on.
        /// </summary>
        static LocalDeclarationStatementSyntax GetDeclareWorkflow(ICodedWorkflowWithEntryPoint codedWf)
        {
            // The empty argument list means the workflow class needs an accessible parameterless
            // constructor for the generated code to compile.
            return SyntaxFactory.LocalDeclarationStatement(
                SyntaxFactory.VariableDeclaration(SyntaxFactory.IdentifierName("var"))
                    .WithVariables(SyntaxFactory.SingletonSeparatedList(
                        SyntaxFactory.VariableDeclarator(SyntaxFactory.Identifier("codedWorkflow"))
                            .WithInitializer(SyntaxFactory.EqualsValueClause(
                                SyntaxFactory.ObjectCreationExpression(GetQualifiedName(codedWf.ClassNamespace, codedWf.ClassName))
                                    .WithArgumentList(SyntaxFactory.ArgumentList()))))));
        }

        /// <summary>
        /// Emits CodedWorkflowHelper.Initialize(codedWorkflow, context); both are bare identifiers,
        /// so they must match the local from GetDeclareWorkflow and the context parameter of
        /// ExecuteAsync.
        /// </summary>
        static ExpressionStatementSyntax GetInitializeWorkflow()
        {
            var invocationExpressionSyntax = SyntaxFactory.InvocationExpression(
                    SyntaxFactory.MemberAccessExpression(
                        SyntaxKind.SimpleMemberAccessExpression,
                        SyntaxFactory.IdentifierName("CodedWorkflowHelper"),
                        SyntaxFactory.IdentifierName("Initialize")
                    )
                ).WithArgumentList(SyntaxFactory.ArgumentList(
                    SyntaxFactory.SeparatedList<ArgumentSyntax>(
                        new SyntaxNodeOrToken[]
                        {
                            SyntaxFactory.Argument(SyntaxFactory.IdentifierName("codedWorkflow")),
                            SyntaxFactory.Token(SyntaxKind.CommaToken),
                            SyntaxFactory.Argument(SyntaxFactory.IdentifierName("context"))
                        })));
            return SyntaxFactory.ExpressionStatement(invocationExpressionSyntax);
        }

        /// <summary>
        /// A non-void entry point has its invocation wrapped by AssignInvocationToResult; a void
        /// one is emitted as a bare statement whose value is discarded.
        /// </summary>
        private StatementSyntax CreateInvokeEntrypointMethod(ICodedWorkflowWithEntryPoint codedWf, bool hasReturnVoid)
        {
            if (!hasReturnVoid)
            {
                return AssignInvocationToResult(GenerateActivityInvocation(codedWf));
            }
            return SyntaxFactory.ExpressionStatement(GenerateActivityInvocation(codedWf));
        }

        /// <summary>
        /// Any in/out argument or more than one out argument gives the multi-output form; otherwise
        /// a non-void entry point uses its first out argument's identifier; otherwise an empty
        /// statement fills the slot. One int out argument with no in/out arguments takes the middle
        /// branch.
        /// </summary>
        private StatementSyntax StoreOutputsArguments(ICodedWorkflowWithEntryPoint codedWf)
        {
            return codedWf.InOutArgs.Any() ||
                   codedWf.OutArgs.Count() > 1
                ? GenerateResultDictionaryWithMultipleOuts(codedWf, "newResult")
                : !IsVoid(codedWf)
                    ? GenerateResultDictionaryWithOneOutput(codedWf.OutArgs.First().IdentifierName, "newResult")
                    : SyntaxFactory.EmptyStatement();
        }
    }
}
