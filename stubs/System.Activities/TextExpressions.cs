// Stand-in for Microsoft.VisualBasic.Activities and Microsoft.CSharp.Activities (the workflow
// runtime's VB and C# expressions): each keeps its expression text; the VB settings hold the
// imports a workflow declares.
using System.Activities;
using System.Activities.Expressions;

namespace System.Activities.Expressions
{
    /// <summary>What the VB and C# expression stand-ins share: their text and language, never evaluated.</summary>
    public abstract class TextExpressionBase<TResult> : CodeActivity<TResult>, ITextExpression
    {
        protected TextExpressionBase(string language, string expressionText)
        {
            Language = language;
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; set; }

        public string Language { get; }

        public bool RequiresCompilation => true;

        public System.Linq.Expressions.Expression GetExpressionTree() =>
            throw new NotSupportedException("The workflow stand-in keeps " + Language + " expressions as text only.");

        /// <summary>
        /// Always throws in this stub, whereas the library's VisualBasicValue and CSharpValue
        /// evaluate their expression when the workflow runs.
        /// </summary>
        protected override TResult Execute(CodeActivityContext context) =>
            throw new NotSupportedException("The workflow stand-in does not evaluate expressions.");

        public override string ToString() => ExpressionText;
    }
}

namespace Microsoft.VisualBasic.Activities
{
    public sealed class VisualBasicValue<TResult> : TextExpressionBase<TResult>
    {
        public VisualBasicValue()
            : this(null)
        {
        }

        public VisualBasicValue(string expressionText)
            : base("VB", expressionText)
        {
        }
    }

    public sealed class VisualBasicReference<TResult> : TextExpressionBase<Location<TResult>>
    {
        public VisualBasicReference()
            : this(null)
        {
        }

        public VisualBasicReference(string expressionText)
            : base("VB", expressionText)
        {
        }
    }

    public class VisualBasicImportReference : IEquatable<VisualBasicImportReference>
    {
        public string Assembly { get; set; }

        public string Import { get; set; }

        public bool Equals(VisualBasicImportReference other) =>
            other != null && string.Equals(Import, other.Import, StringComparison.Ordinal) &&
            string.Equals(Assembly?.Split(',')[0], other.Assembly?.Split(',')[0], StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as VisualBasicImportReference);

        public override int GetHashCode() => (Import ?? string.Empty).GetHashCode();
    }

    public class VisualBasicSettings
    {
        public ISet<VisualBasicImportReference> ImportReferences { get; } = new HashSet<VisualBasicImportReference>();

        /// <summary>
        /// Starts with no imports in this stub; the library's Default settings already hold a set
        /// of common imports in ImportReferences.
        /// </summary>
        public static VisualBasicSettings Default { get; } = new VisualBasicSettings();
    }

    /// <summary>The attached VB settings of a workflow (mva:VisualBasic.Settings in the file).</summary>
    public static class VisualBasic
    {
        private const string SettingsName = "VisualBasic.Settings";

        public static VisualBasicSettings GetSettings(object target) => AttachedProperties.GetValue<VisualBasicSettings>(target, SettingsName);

        public static void SetSettings(object target, VisualBasicSettings value) => AttachedProperties.SetValue(target, SettingsName, value);
    }
}

namespace Microsoft.CSharp.Activities
{
    public sealed class CSharpValue<TResult> : TextExpressionBase<TResult>
    {
        public CSharpValue()
            : this(null)
        {
        }

        public CSharpValue(string expressionText)
            : base("C#", expressionText)
        {
        }
    }

    public sealed class CSharpReference<TResult> : TextExpressionBase<Location<TResult>>
    {
        public CSharpReference()
            : this(null)
        {
        }

        public CSharpReference(string expressionText)
            : base("C#", expressionText)
        {
        }
    }
}
