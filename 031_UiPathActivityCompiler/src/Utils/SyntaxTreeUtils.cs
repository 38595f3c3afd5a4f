/*
 * Edits Roslyn syntax trees for generated code: it adds methods and usings, finds a method by
 * name, parses a standalone method from source text, and rewrites method bodies so that a given
 * call runs just before the final return. Syntax trees are immutable, so every helper returns new
 * nodes and callers must keep the returned value.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.ActivityCompiler.Utils;

internal static class SyntaxTreeUtils
{
    public static ClassDeclarationSyntax AddMethod(this ClassDeclarationSyntax classDeclaration, MethodDeclarationSyntax methodDeclaration)
    {
        return classDeclaration.AddMembers(methodDeclaration);
    }

    public static CompilationUnitSyntax AddUsings(CompilationUnitSyntax root, IEnumerable<string> usings)
    {
        // Each string is parsed as a name and added as it is, with no check against usings already
        // present.
        return root.AddUsings(usings
            .Select(us => SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(us))).ToArray());
    }

    public static MethodDeclarationSyntax GetMethodByName(ClassDeclarationSyntax classDeclaration,
        string methodName)
    {
        // Searches all descendants, nested classes included, and returns the first method in
        // source order with that name, or null. Among overloads, only the first is found.
        return classDeclaration.DescendantNodes()
            .OfType<MethodDeclarationSyntax>()
            .FirstOrDefault(x => x.Identifier.Text == methodName);
    }

    public static MethodDeclarationSyntax GetMethodDeclarationSyntax(string methodCode)
    {
        // The snippet is wrapped in a throwaway class so that the parser reads it as a member.
        // First throws if the text holds no method.
        return CSharpSyntaxTree
            .ParseText(
                $@"
            public class MyClass
            {{
                {methodCode}
            }}")
            .GetRoot()
            .DescendantNodes()
            .OfType<MethodDeclarationSyntax>().First();
    }

    public class InsertFunctionCallRewriter(string funcCall) : CSharpSyntaxRewriter
    {
        private readonly string _funcCall = funcCall;

        /// <summary>
        /// Inserts the function call before the final return statement, keeping the returned value.
        /// </summary>
        public override SyntaxNode VisitMethodDeclaration(MethodDeclarationSyntax node)
        {
            // Expression-bodied, abstract and extern methods have no block body and are left
            // unchanged.
            if (node.Body == null)
            {
                return node;
            }

            var existingStatements = node.Body.Statements;
            LocalDeclarationStatementSyntax declareStatement =
                SyntaxFactory.LocalDeclarationStatement(SyntaxFactory.VariableDeclaration(
                        SyntaxFactory.ParseTypeName(node.ReturnType.ToString()))
                    .WithVariables(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.VariableDeclarator(SyntaxFactory
                        .Identifier("returnValue")))));
            // The call text is parsed as an expression and turned into a statement, so Log()
            // becomes Log();.
            ExpressionStatementSyntax statement = SyntaxFactory.ExpressionStatement(SyntaxFactory.ParseExpression(_funcCall));
            // Only the last statement is examined. A body that is empty or does not end in a
            // return is left as it was, and earlier returns are not touched.
            if (existingStatements.Count > 0)
            {
                StatementSyntax lastStatement = existingStatements.Last();
                if (lastStatement is ReturnStatementSyntax { Expression: null })
                {
                    // A bare return gets the call placed just before it.
                    existingStatements = existingStatements.Insert(existingStatements.Count - 1, statement);
                }
                else if (lastStatement is ReturnStatementSyntax returnSt)
                {
                    // A return with a value is split up: the expression is evaluated into
                    // returnValue first, then the call runs, then returnValue is returned. This
                    // keeps both the result and the order of evaluation.
                    var assignmentStatement =
                        SyntaxFactory.ExpressionStatement(SyntaxFactory.AssignmentExpression(
                            SyntaxKind.SimpleAssignmentExpression, SyntaxFactory.IdentifierName("returnValue"),
                            returnSt.Expression));
                    existingStatements = existingStatements.Remove(lastStatement);
                    existingStatements = existingStatements.Add(declareStatement);
                    existingStatements = existingStatements.Add(assignmentStatement);
                    existingStatements = existingStatements.Add(statement);
                    existingStatements = existingStatements.Add(
                        SyntaxFactory.ReturnStatement(SyntaxFactory.IdentifierName("returnValue")));
                }
            }

            var newBody = node.Body.WithStatements(existingStatements);
            return node.WithBody(newBody);
        }
    }
}
