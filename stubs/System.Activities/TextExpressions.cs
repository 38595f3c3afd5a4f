// Stand-in for Microsoft.VisualBasic.Activities and Microsoft.CSharp.Activities (the workflow
// runtime's VB and C# expressions): each keeps its expression text; the VB settings hold the
// imports a workflow declares.
using System.Activities;
using System.Activities.Expressions;

namespace Microsoft.VisualBasic.Activities
{
    public sealed class VisualBasicValue<TResult> : CodeActivity<TResult>, ITextExpression
    {
        public VisualBasicValue()
        {
        }

        public VisualBasicValue(string expressionText)
        {
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; set; }

        public string Language => "VB";

        public bool RequiresCompilation => true;

        public System.Linq.Expressions.Expression GetExpressionTree() =>
            throw new NotSupportedException("The workflow stand-in keeps VB expressions as text only.");

        protected override TResult Execute(CodeActivityContext context) =>
            throw new NotSupportedException("The workflow stand-in does not evaluate expressions.");

        public override string ToString() => ExpressionText;
    }

    public sealed class VisualBasicReference<TResult> : CodeActivity<Location<TResult>>, ITextExpression
    {
        public VisualBasicReference()
        {
        }

        public VisualBasicReference(string expressionText)
        {
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; set; }

        public string Language => "VB";

        public bool RequiresCompilation => true;

        public System.Linq.Expressions.Expression GetExpressionTree() =>
            throw new NotSupportedException("The workflow stand-in keeps VB expressions as text only.");

        protected override Location<TResult> Execute(CodeActivityContext context) =>
            throw new NotSupportedException("The workflow stand-in does not evaluate expressions.");

        public override string ToString() => ExpressionText;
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
    public sealed class CSharpValue<TResult> : CodeActivity<TResult>, ITextExpression
    {
        public CSharpValue()
        {
        }

        public CSharpValue(string expressionText)
        {
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; set; }

        public string Language => "C#";

        public bool RequiresCompilation => true;

        public System.Linq.Expressions.Expression GetExpressionTree() =>
            throw new NotSupportedException("The workflow stand-in keeps C# expressions as text only.");

        protected override TResult Execute(CodeActivityContext context) =>
            throw new NotSupportedException("The workflow stand-in does not evaluate expressions.");

        public override string ToString() => ExpressionText;
    }

    public sealed class CSharpReference<TResult> : CodeActivity<Location<TResult>>, ITextExpression
    {
        public CSharpReference()
        {
        }

        public CSharpReference(string expressionText)
        {
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; set; }

        public string Language => "C#";

        public bool RequiresCompilation => true;

        public System.Linq.Expressions.Expression GetExpressionTree() =>
            throw new NotSupportedException("The workflow stand-in keeps C# expressions as text only.");

        protected override Location<TResult> Execute(CodeActivityContext context) =>
            throw new NotSupportedException("The workflow stand-in does not evaluate expressions.");

        public override string ToString() => ExpressionText;
    }
}
