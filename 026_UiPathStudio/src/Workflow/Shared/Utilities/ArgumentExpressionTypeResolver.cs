/*
 * Maps an expression language and an argument direction to an open generic expression type.
 * Callers must close the result with a concrete type argument before using it.
 */
using System;
using System.Activities;
using Microsoft.CSharp.Activities;
using Microsoft.VisualBasic.Activities;
using UiPath.Project;

namespace UiPath.Studio.Workflow.Shared.Utilities;

/// <summary>
/// Provides methods for resolving the target type of arguments based on expression language and direction.
/// </summary>
public static class ArgumentExpressionTypeResolver
{
    public static Type GetTargetType(ExpressionLanguage language, ArgumentDirection direction)
    {
        // Only In is tested, so Out and InOut both take the reference branch; for example, CSharp
        // with Out gives CSharpReference<>.
        return direction == ArgumentDirection.In
            ? GetValueType(language)
            : GetReferenceType(language);
    }
    
    public static Type GetReferenceType(ExpressionLanguage language) 
    {
        // Any language other than CSharp yields the Visual Basic type.
        return language == ExpressionLanguage.CSharp 
            ? typeof(CSharpReference<>) 
            : typeof(VisualBasicReference<>);
    }

    public static Type GetValueType(ExpressionLanguage language) 
    {
        return language == ExpressionLanguage.CSharp 
            ? typeof(CSharpValue<>) 
            : typeof(VisualBasicValue<>);
    }
}
