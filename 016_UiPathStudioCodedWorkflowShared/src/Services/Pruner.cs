/*
 * Rewrites a C# syntax tree so that member bodies become a block that throws
 * System.NotImplementedException, keeping declarations and signatures. A caller runs Pruner
 * through the CSharpSyntaxRewriter Visit method on a root node. Method-like members all go through
 * PruneMethodBody, while expression-bodied properties and indexers are turned into a get accessor.
 * Accessors, local functions and other blocks get the same throwing block, and most initializers
 * are dropped. The two static nodes are built once and shared by every replacement, which Roslyn
 * permits because syntax nodes are immutable.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Linq;

namespace UiPath.Studio.CodedWorkflow.Shared.Services
{
    /// <summary>
    /// Prunes the syntax tree of all method bodies, event and property accessors and local functions.
    /// </summary>
    public class Pruner : CSharpSyntaxRewriter
    {
        /// <summary>
        /// The fully qualified name lets the statement bind without a using directive for System,
        /// and NormalizeWhitespace adds the spacing that bare factory nodes lack.
        /// </summary>
        static readonly ThrowStatementSyntax ThrowNotImplementedStatement = SyntaxFactory.ThrowStatement(
            SyntaxFactory.ObjectCreationExpression(
                SyntaxFactory.QualifiedName(
                    SyntaxFactory.IdentifierName("System"),
                    SyntaxFactory.IdentifierName("NotImplementedException"))).
            WithArgumentList(SyntaxFactory.ArgumentList()))
            .NormalizeWhitespace(indentation: "    ");

        /// <summary>
        /// The CRLF trivia on both sides puts the braces on their own lines.
        /// </summary>
        static readonly BlockSyntax NotImplementedBlock = SyntaxFactory.Block(ThrowNotImplementedStatement)
            .WithTrailingTrivia(SyntaxFactory.CarriageReturnLineFeed)
            .WithLeadingTrivia(SyntaxFactory.CarriageReturnLineFeed);

        private SyntaxNode PruneMethodBody(BaseMethodDeclarationSyntax node)
        {
            // Members in an interface, including ones with a default body, and abstract or extern
            // members are returned unchanged.
            if (node.Parent?.IsKind(SyntaxKind.InterfaceDeclaration) == true ||
                node.Modifiers.Any(m => m.IsKind(SyntaxKind.AbstractKeyword) || m.IsKind(SyntaxKind.ExternKeyword)))
            {
                return node;
            }

            // A declaration with neither a block nor an arrow body ends in a semicolon and has
            // nothing to replace.
            if (node.Body == null && node.ExpressionBody == null)
            {
                // we have no body to prune, return
                return node;
            }

            // For `int F() => 1;` the arrow clause is removed and the semicolon cleared, because a
            // block-bodied member has none; WithTriviaFrom restores the original surrounding
            // comments and whitespace.
            return node
                .WithBody(NotImplementedBlock)
                .WithExpressionBody(null)
                .WithSemicolonToken(default)
                .WithTriviaFrom(node);
        }

        public override SyntaxNode VisitMethodDeclaration(MethodDeclarationSyntax node)
        {
            // Base is not called, so nothing inside the method is visited; the whole body is
            // replaced anyway.
            return PruneMethodBody(node);
        }

        public override SyntaxNode VisitConstructorDeclaration(ConstructorDeclarationSyntax node)
        {
            return PruneMethodBody(node);
        }

        public override SyntaxNode VisitDestructorDeclaration(DestructorDeclarationSyntax node)
        {
            return PruneMethodBody(node);
        }

        public override SyntaxNode VisitOperatorDeclaration(OperatorDeclarationSyntax node)
        {
            return PruneMethodBody(node);
        }

        public override SyntaxNode VisitConversionOperatorDeclaration(ConversionOperatorDeclarationSyntax node)
        {
            return PruneMethodBody(node);
        }

        public override SyntaxNode VisitPropertyDeclaration(PropertyDeclarationSyntax node)
        {
            if (node.ExpressionBody != null)
            {
                // `int P => x;` becomes `int P { get { throw ... } }`, since an arrow-bodied
                // property is read-only.
                var accessors = SyntaxFactory.AccessorList(SyntaxFactory.SingletonList(SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration)
                    .WithBody(NotImplementedBlock)));

                return node
                    .WithExpressionBody(null)
                    .WithAccessorList(accessors)
                    .WithSemicolonToken(default)
                    .WithTriviaFrom(node);
            }

            // Accessor lists go through base, so VisitAccessorDeclaration prunes each accessor and
            // any initializer reaches VisitInitializerExpression.
            return base.VisitPropertyDeclaration(node);
        }

        public override SyntaxNode VisitIndexerDeclaration(IndexerDeclarationSyntax node)
        {
            if (node.ExpressionBody != null)
            {
                // Unlike the property case, the accessor itself also gets CRLF trivia.
                var accessors = SyntaxFactory.AccessorList(SyntaxFactory.SingletonList(SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration)
                    .WithBody(NotImplementedBlock)
                    .WithTrailingTrivia(SyntaxFactory.CarriageReturnLineFeed)
                    .WithLeadingTrivia(SyntaxFactory.CarriageReturnLineFeed)));

                return node
                    .WithExpressionBody(null)
                    .WithAccessorList(accessors)
                    .WithSemicolonToken(default)
                    .WithTriviaFrom(node);
            }

            return base.VisitIndexerDeclaration(node);
        }

        public override SyntaxNode VisitAccessorDeclaration(AccessorDeclarationSyntax node)
        {
            // Auto-accessors such as `get;` have no body and are kept, so auto-properties stay as
            // they are.
            if (node.Body != null || node.ExpressionBody != null)
            {
                return node
                    .WithBody(NotImplementedBlock)
                    .WithExpressionBody(null)
                    .WithSemicolonToken(default)
                    .WithTriviaFrom(node);
            }

            return node;
        }

        public override SyntaxNode VisitLocalFunctionStatement(LocalFunctionStatementSyntax node)
        {
            if (node.Body != null || node.ExpressionBody != null)
            {
                return node
                    .WithBody(NotImplementedBlock)
                    .WithExpressionBody(null)
                    .WithTriviaFrom(node);
            }

            return node;
        }

        public override SyntaxNode VisitInitializerExpression(InitializerExpressionSyntax node)
        {
            // Returning null removes the node. `new[] { 1, 2 }` and `int[] a = { 1, 2 };` keep
            // their initializers, while an initializer after `new Foo` or `new List<int>()` is
            // dropped.
            if (node.Parent is not ImplicitArrayCreationExpressionSyntax && node.Parent is not EqualsValueClauseSyntax)
            {
                return null;
            }

            return node;
        }

        public override SyntaxNode VisitBlock(BlockSyntax node)
        {
            // Any other block the walk reaches becomes the throwing block, such as a lambda body
            // in a field initializer.
            if (node.Parent is BaseMethodDeclarationSyntax || node.Parent is AccessorDeclarationSyntax)
            {
                return node;
            }

            return NotImplementedBlock;
        }
    }
}
