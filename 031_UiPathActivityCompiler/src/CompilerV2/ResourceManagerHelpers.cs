/*
 * Builds Roslyn syntax that lets generated code read localized strings: a private ResourceManager
 * field named _rm and GetString calls on that field. The expressions only compile inside a class
 * that also receives the field declaration. The file must import RequiredNamespaces so the
 * unqualified ResourceManager type resolves.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;

namespace UiPath.ActivityCompiler.CompilerV2
{
    public static class ResourceManagerHelpers
    {
        private const string VarName = "_rm";

        public static IEnumerable<string> RequiredNamespaces => ["System.Resources"];
        
        /// <summary>
        /// Produces _rm.GetString("id"); Literal escapes the id, so an id of a"b becomes the
        /// literal "a\"b".
        /// </summary>
        public static InvocationExpressionSyntax CreateGetResourceExpression(string resourceId)
        {
            return InvocationExpression(
                              MemberAccessExpression(
                                  SyntaxKind.SimpleMemberAccessExpression,
                                  IdentifierName(VarName),
                                  IdentifierName("GetString")))
                          .WithArgumentList(
                              ArgumentList(
                                  SingletonSeparatedList<ArgumentSyntax>(
                                      Argument(
                                          LiteralExpression(
                                              SyntaxKind.StringLiteralExpression,
                                              Literal(resourceId))))));
        }

        /// <summary>
        /// For rootName "Acme.Strings" and className "MyActivity", the parsed text yields private
        /// ResourceManager _rm = new ResourceManager("Acme.Strings", typeof(MyActivity).Assembly);
        /// and First returns that single field. rootName is the base name without ".resources",
        /// matching how ParsedActivity names the embedded resource.
        /// </summary>
        public static FieldDeclarationSyntax CreateResourceManagerDeclaration(string rootName, string className)
        {
            return Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(
                    $"private ResourceManager {VarName} = new ResourceManager(\"{rootName}\", typeof({className}).Assembly);").GetRoot()
                .DescendantNodes().OfType<FieldDeclarationSyntax>().First();
        }
    }
}
