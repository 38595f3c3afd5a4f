// Stand-in for ActivitiesCompiler.Utils: the code writer helpers and type names the generator and
// its callers use.
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Text;

namespace ActivitiesCompiler
{
    public static class Utils
    {
        public static (IndentedTextWriter, StringBuilder) CodeWriter()
        {
            var builder = new StringBuilder();
            return (new IndentedTextWriter(new StringWriter(builder), "    "), builder);
        }

        public static void OpenBrace(IndentedTextWriter writer)
        {
            writer.WriteLine("{");
            writer.Indent++;
        }

        public static void CloseBrace(IndentedTextWriter writer)
        {
            writer.Indent--;
            writer.WriteLine("}");
        }

        /// <summary>The type as C# writes it in full, for example global::System.Activities.InArgument&lt;global::System.String&gt;.</summary>
        public static string GetFullFriendlyName(Type type)
        {
            if (type.IsArray)
                return GetFullFriendlyName(type.GetElementType()) + "[" + new string(',', type.GetArrayRank() - 1) + "]";
            if (type.IsNested && !type.IsGenericParameter)
                return GetFullFriendlyName(type.DeclaringType) + "." + Plain(type.Name);
            var name = "global::" + (string.IsNullOrEmpty(type.Namespace) ? "" : type.Namespace + ".") + Plain(type.Name);
            return type.IsGenericType
                ? name + "<" + string.Join(", ", type.GetGenericArguments().Select(GetFullFriendlyName)) + ">"
                : name;
        }

        public static void Trace(Exception exception) => System.Diagnostics.Trace.TraceError(exception?.ToString());

        private static string Plain(string name) => name.Split('`')[0];
    }
}
