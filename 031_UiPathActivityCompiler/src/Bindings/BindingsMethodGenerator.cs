/*
 * Builds the C# source of four helper methods that generated workflow code uses to read a string
 * literal argument, overwrite one, update an activity property by reflection and fetch a binding
 * value. Each text is built once, on first use, through a Lazy field. Every Get call passes that
 * cached text to SyntaxTreeUtils.GetMethodDeclarationSyntax and returns the resulting declaration.
 * The public name constants match the method names written into the text, so callers can emit
 * calls to these helpers by name.
 */
using System;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.ActivityCompiler.Utils;
using UiPath.ActivityCompiler.CompilerV2;

namespace UiPath.ActivityCompiler.Bindings
{
    internal static class BindingsMethodGenerator
    {
        public const string ExtractStringLiteralFuncName = "ExtractStringLiteral";
        public const string UpdateInArgumentFuncName = "UpdateInArgument";
        public const string UpdatePropertyFuncName = "UpdateProperty";
        /// <summary>
        /// Lazy&lt;string&gt; uses its default thread-safe mode, so concurrent first calls still
        /// build each text only once.
        /// </summary>
        private static readonly Lazy<string> _lazyExtractStringLiteralMethodCode = new Lazy<string>(ExtractStringLiteral);
        private static readonly Lazy<string> _lazyUpdateInArgumentMethodCode = new Lazy<string>(UpdateInArgument);
        private static readonly Lazy<string> _lazyUpdatePropertyMethodCode = new Lazy<string>(UpdateProperty);
        private static readonly Lazy<string> _lazyGetBindingValueMethodCode = new Lazy<string>(GetBindingValue);

        public static MethodDeclarationSyntax GetExtractStringMethod()
        {
            return SyntaxTreeUtils.GetMethodDeclarationSyntax(_lazyExtractStringLiteralMethodCode.Value);
        }

        public static MethodDeclarationSyntax GetUpdateInArgumentMethod()
        {
            return SyntaxTreeUtils.GetMethodDeclarationSyntax(_lazyUpdateInArgumentMethodCode.Value);
        }

        public static MethodDeclarationSyntax GeUpdatePropertyBasedOnValue()
        {
            return SyntaxTreeUtils.GetMethodDeclarationSyntax(_lazyUpdatePropertyMethodCode.Value);
        }

        public static MethodDeclarationSyntax GetBindingValueMethod()
        {
            return SyntaxTreeUtils.GetMethodDeclarationSyntax(_lazyGetBindingValueMethodCode.Value);
        }

        /// <summary>
        /// Generated static helper: it returns the value only when the argument's expression is a
        /// Literal&lt;String&gt; with a non-null value. For example, a literal "abc" gives "abc",
        /// while a null argument or an expression-based argument gives null. Type names carry the
        /// AssemblyAlias prefixes with the :: qualifier, so they bind to the aliased assemblies
        /// whatever the target file imports.
        /// </summary>
        private static string ExtractStringLiteral()
        {
            return $@"
            public static {AssemblyAlias.SystemAlias()}::System.String {ExtractStringLiteralFuncName}({AssemblyAlias.SystemActivitiesAlias()}::System.Activities.InArgument<{AssemblyAlias.SystemAlias()}::System.String> inArgument)
            {{
                if (inArgument != null && inArgument.Expression is {AssemblyAlias.SystemActivitiesAlias()}::System.Activities.Expressions.Literal<{AssemblyAlias.SystemAlias()}::System.String> literal && literal.Value != null)
                {{
                    return literal.Value;
                }}
                return null;
            }}
            ";
        }

        /// <summary>
        /// Generated instance helper: it changes the literal's value in place when the expression
        /// is a Literal&lt;String&gt;. Any other expression, or a null argument, is left untouched
        /// without error, and newValue may be null.
        /// </summary>
        private static string UpdateInArgument()
        {
            return $@"
            public void {UpdateInArgumentFuncName}({AssemblyAlias.SystemActivitiesAlias()}::System.Activities.Argument argument, {AssemblyAlias.SystemAlias()}::System.String newValue)
            {{
                if (argument != null && argument.Expression is {AssemblyAlias.SystemActivitiesAlias()}::System.Activities.Expressions.Literal<{AssemblyAlias.SystemAlias()}::System.String> literal)
                {{
                    literal.Value = newValue;
                }}
            }}
            ";
        }

        /// <summary>
        /// Generated instance helper: it looks up the public property on the activity's runtime
        /// type. For InArgument&lt;string&gt; it sets the literal's value, leaving non-literal
        /// expressions alone. For String it sets the property, and for any other type it throws.
        /// Every failure, including a missing property, is rethrown as InvalidOperationException
        /// with only the inner message, e.g. "Could not update [Title] with [abc]. Details: ...".
        /// </summary>
        private static string UpdateProperty()
        {
            // In these interpolated verbatim strings {{ and }} emit single braces, so
            // {{propertyName}} becomes {propertyName} inside a generated $"" string and is filled
            // when the helper runs.
            return $@"
            public void {UpdatePropertyFuncName}({AssemblyAlias.SystemActivitiesAlias()}::System.Activities.Activity activity, {AssemblyAlias.SystemAlias()}::System.String propertyName, {AssemblyAlias.SystemAlias()}::System.String newValue)
            {{" +
                   $@"try {{
                    var property = activity.GetType().GetProperty(propertyName);

                    if (property.PropertyType == typeof({AssemblyAlias.SystemActivitiesAlias()}::System.Activities.InArgument<string>))
                    {{
                        var inArgument = property.GetValue(activity) as {AssemblyAlias.SystemActivitiesAlias()}::System.Activities.InArgument<string>;           
                        if (inArgument != null && inArgument.Expression is {AssemblyAlias.SystemActivitiesAlias()}::System.Activities.Expressions.Literal<string> literal)
                        {{
                            literal.Value = newValue;
                        }}
                    }}
                    else if (property.PropertyType == typeof({AssemblyAlias.SystemAlias()}::System.String))
                    {{
                        property.SetValue(activity, newValue);
                    }}
                    else
                    {{
                        throw new {AssemblyAlias.SystemAlias()}::System.InvalidOperationException($""Property {{propertyName}} is of unsupported type."");
                    }}

                }} catch ({AssemblyAlias.SystemAlias()}::System.Exception e) {{
                    throw new {AssemblyAlias.SystemAlias()}::System.InvalidOperationException($""Could not update [{{propertyName}}] with [{{newValue}}]. Details: "" + e.Message);
                }}
            }}
            ";
        }

        /// <summary>
        /// Generated private helper: it asks BindingsHelper.GetBindingValue for the key and
        /// property in the running NativeActivityContext. Any exception is written with
        /// Trace.TraceError and null is returned, so callers cannot tell a failed lookup from an
        /// absent value.
        /// </summary>
        private static string GetBindingValue()
        {
            return $@"
            private {AssemblyAlias.SystemAlias()}::System.String GetBindingValue({AssemblyAlias.SystemAlias()}::System.String key, {AssemblyAlias.SystemAlias()}::System.String property, {AssemblyAlias.SystemActivitiesAlias()}::System.Activities.NativeActivityContext context)
            {{
                {AssemblyAlias.SystemAlias()}::System.String bindingValue = null;
                try
                {{
                    bindingValue = UiPath.Platform.Bindings.BindingsHelper.GetBindingValue(key, property, context);
                }}
                catch ({AssemblyAlias.SystemAlias()}::System.Exception ex)
                {{
                    {AssemblyAlias.SystemDiagnosticsTraceSourceAlias()}::System.Diagnostics.Trace.TraceError(ex.Message);
                }}
		        return bindingValue;
            }}
        ";
        }
    }
}
