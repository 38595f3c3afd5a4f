/*
 * Hooks into XAML deserialization when WorkflowBuilder reads a workflow file. An object whose
 * IdRef is not a valid C# identifier after sanitizing is rejected. InvokeWorkflowFile gets an
 * AssemblyName member from the code settings, and a literal WorkflowFileName has its path
 * separators normalized. CommentOut has all its member values cleared.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Linq;
using System.Xaml;
using ActivitiesCompiler;
using CodeDomUtils = ActivitiesCompiler.Utils;
using UiPath.ActivityCompiler.Exceptions;
using UiPath.ActivityCompiler.Utils;
using Literal = System.Activities.Expressions.Literal<string>;
using UiPath.ActivityCompiler.Properties;

namespace UiPath.ActivityCompiler.CompilerV3;

internal sealed class XamlEvents : IXamlEvents
{
    private readonly CodeSettings _codeSettings;
    private readonly CodeDomProvider _codeDomProvider;

    public XamlEvents(CodeSettings codeSettings)
    {
        _codeSettings = codeSettings;
        // The C# CodeDomProvider is used only to check identifiers.
        _codeDomProvider = CodeDomProvider.CreateProvider("C#");
    }

    public void OnObjectDeserialized(TypeMembers typeMembers)
    {
        string idRef = typeMembers.IdRef;
        // Validity is judged on the sanitized IdRef, while the exception message shows the raw
        // IdRef and the type name.
        if (idRef != null && !_codeDomProvider.IsValidIdentifier(idRef.SanitizeIdRef()))
            throw new CompilerV3Exception(string.Format(Resources.Compiler_V3_ExceptionMessage_InvalidIdRef, idRef, typeMembers.XamlType.Name));

        if (typeMembers.XamlType.Name == "InvokeWorkflowFile")
        {
            var member = typeMembers.XamlType.GetMember("AssemblyName");
            string assemblyName = _codeSettings.AssemblyName;
            // The AssemblyName value is taken from the code settings of the unit being built, so
            // it matches that unit's assembly name.
            typeMembers.Add(new XamlMemberValue(member, assemblyName));

            //change value of WorkflowFileName
            var wfMember = typeMembers.MemberValues.SingleOrDefault(mv => mv.Member.Name == "WorkflowFileName");
            // Only a literal string expression is changed, and it is edited in place only when
            // TryNormalizePathSeparators succeeds. Other expressions are left untouched.
            if (((System.Activities.InArgument<string>)wfMember.Value)?.Expression is Literal expression &&
                expression.Value.TryNormalizePathSeparators(out string normalizedPath))
            {
                expression.Value = normalizedPath;
            }
        }
        else if (typeMembers.XamlType.Name == "CommentOut")
        {
            // remove ExpressionActivityEditor member value from all CommentOut activity definitions
            // since the referenced types may not be accessible in the context of the compilation process
            typeMembers.MemberValues = null;
        }
    }
}
