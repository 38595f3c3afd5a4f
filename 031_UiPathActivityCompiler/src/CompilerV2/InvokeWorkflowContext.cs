/*
 * Mutable holder pairing a name with an object-creation syntax node and its ObjectFactoryContext.
 */
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.ActivityCompiler.CompilerV2;

public sealed class InvokeWorkflowContext
{
    public string Name { get; set; }

    public ObjectCreationExpressionSyntax ExpressionSyntax { get; set; }
    
    public ObjectFactoryContext ObjectFactoryContext { get; set; }
}
