/*
 * Builds the single Roslyn statement that links compiled expressions to a generated activity
 * implementation. The statement calls SetCompiledExpressionRootForImplementation on
 * CompiledExpressionInvoker.
 */
using System.Activities.Expressions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.ActivityCompiler.CompilerV2;
using UiPath.ActivityCompiler.Utils;

namespace UiPath.ActivityCompiler.CompilerV2
{
    internal static class CompiledExpressionInvokerStatementsFactory
    {
        /// <summary>
        /// Produces code shaped like
        /// `CompiledExpressionInvoker.SetCompiledExpressionRootForImplementation(this, new
        /// Ns.Cls(this));`. Ns comes from request.GetOrAddExpressionNamespace and Cls from
        /// ExpressionsCompiler.GetClassNameForExpressions(request.ClassName). The invoker's type
        /// name is resolved against context.Assemblies, and the method identifier is taken from the
        /// shared cache.
        /// </summary>
        public static ExpressionStatementSyntax SetCompiledExpressionRootForImplementation(ObjectFactoryContext context, GenerateActivityRequest request)
        {
            return SyntaxFactory.ExpressionStatement(SyntaxFactory.InvocationExpression(SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, ObjectFactory.GetGenericTypeName(typeof(CompiledExpressionInvoker), context.Assemblies), ObjectFactoryCache.GetOrAdd(ObjectFactoryCache.IdentifiersCache, "SetCompiledExpressionRootForImplementation")), SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList(new ArgumentSyntax[2]
            {
                SyntaxFactory.Argument(SyntaxFactory.ThisExpression()),
                SyntaxFactory.Argument(SyntaxFactory.ObjectCreationExpression(SyntaxFactory.QualifiedName(SyntaxFactory.IdentifierName(request.GetOrAddExpressionNamespace()), SyntaxFactory.IdentifierName(ExpressionsCompiler.GetClassNameForExpressions(request.ClassName)))).WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(SyntaxFactory.ThisExpression())))))
            }))));
        }
    }
}
