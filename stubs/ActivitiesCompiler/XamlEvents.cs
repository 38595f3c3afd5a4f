// Stand-in for ActivitiesCompiler's XAML read events (IXamlEvents, TypeMembers, XamlMemberValue):
// each object element of a workflow file is handed to the caller with its plain members, which the
// caller may change, add or drop before the code is written. Member values read from the file are
// string arguments (a literal, or a C# expression for "[...]").
using System.Activities;
using System.Activities.Expressions;

namespace ActivitiesCompiler
{
    public interface IXamlEvents
    {
        void OnObjectDeserialized(TypeMembers typeMembers);
    }

    public sealed class XamlObjectType
    {
        internal XamlObjectType(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public XamlObjectMember GetMember(string name) => new XamlObjectMember(name);

        public override string ToString() => Name;
    }

    public sealed class XamlObjectMember
    {
        internal XamlObjectMember(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public sealed class XamlMemberValue
    {
        public XamlMemberValue(XamlObjectMember member, object value)
        {
            Member = member;
            Value = value;
        }

        public XamlObjectMember Member { get; }

        public object Value { get; set; }

        internal static object FromText(string text) =>
            text.Length > 1 && text[0] == '[' && text[^1] == ']'
                ? new InArgument<string>(new Microsoft.CSharp.Activities.CSharpValue<string>(text[1..^1]))
                : new InArgument<string>(new Literal<string>(text));

        internal string ToText(string originalText) => Value switch
        {
            string text => text,
            InArgument<string> { Expression: Literal<string> literal } => literal.Value,
            null => null,
            _ => originalText,
        };
    }

    public sealed class TypeMembers
    {
        internal TypeMembers(XamlObjectType xamlType, string idRef, List<XamlMemberValue> memberValues)
        {
            XamlType = xamlType;
            IdRef = idRef;
            MemberValues = memberValues;
        }

        public XamlObjectType XamlType { get; }

        /// <summary>The object's sap2010:WorkflowViewState.IdRef, or null.</summary>
        public string IdRef { get; }

        /// <summary>The object's members; null drops them all.</summary>
        public List<XamlMemberValue> MemberValues { get; set; }

        public void Add(XamlMemberValue memberValue) => (MemberValues ??= new List<XamlMemberValue>()).Add(memberValue);
    }
}
