// Stand-in for the designer's attached view state (System.Activities.Presentation.ViewState,
// .View.VirtualizedContainerService, .Expressions.ExpressionActivityEditor, .Annotations.Annotation):
// values the designer keeps on workflow objects. The stand-in keeps them in the table beside each
// object (the runtime stand-in's table of attached members, filled when a workflow file is read),
// without System.Xaml, so headless callers can read and copy them.
using System.Windows;

namespace System.Activities.Presentation
{
    /// <summary>Names one attached member: its declaring type and its name.</summary>
    public sealed class AttachedMember
    {
        public AttachedMember(Type declaringType, string memberName)
        {
            DeclaringType = declaringType;
            MemberName = memberName;
        }

        public Type DeclaringType { get; }

        public string MemberName { get; }

        public override string ToString() => DeclaringType.Name + "." + MemberName;
    }

    /// <summary>The values live in the runtime's attached-member table, where the workflow reader puts them.</summary>
    internal static class AttachedValues
    {
        public static T Get<T>(object instance, AttachedMember member)
        {
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }
            return AttachedProperties.GetValue<T>(instance, member.ToString());
        }

        public static void Set(object instance, AttachedMember member, object value) =>
            AttachedProperties.SetValue(instance, member.ToString(), value);
    }
}

namespace System.Activities.Presentation.ViewState
{
    public static class WorkflowViewState
    {
        public static readonly AttachedMember IdRefProperty = new AttachedMember(typeof(WorkflowViewState), "IdRef");

        public static string GetIdRef(object instance) => AttachedValues.Get<string>(instance, IdRefProperty);

        public static void SetIdRef(object instance, string value) => AttachedValues.Set(instance, IdRefProperty, value);
    }
}

namespace System.Activities.Presentation.View
{
    public class VirtualizedContainerService
    {
        public static readonly AttachedMember HintSizeName = new AttachedMember(typeof(VirtualizedContainerService), "HintSize");

        public static object GetHintSize(object instance) => AttachedValues.Get<object>(instance, HintSizeName);

        public static void SetHintSize(object instance, object value) => AttachedValues.Set(instance, HintSizeName, value);
    }
}

namespace System.Activities.Presentation.Expressions
{
    public static class ExpressionActivityEditor
    {
        public static readonly AttachedMember ExpressionActivityEditorProperty = new AttachedMember(typeof(ExpressionActivityEditor), "ExpressionActivityEditor");

        public static string GetExpressionActivityEditor(object instance) => AttachedValues.Get<string>(instance, ExpressionActivityEditorProperty);

        public static void SetExpressionActivityEditor(object instance, string value) => AttachedValues.Set(instance, ExpressionActivityEditorProperty, value);
    }
}

namespace System.Activities.Presentation.Annotations
{
    public static class Annotation
    {
        public static readonly AttachedMember AnnotationTextProperty = new AttachedMember(typeof(Annotation), "AnnotationText");

        public static string GetAnnotationText(object instance) => AttachedValues.Get<string>(instance, AnnotationTextProperty);

        public static void SetAnnotationText(object instance, string value) => AttachedValues.Set(instance, AnnotationTextProperty, value);
    }
}
