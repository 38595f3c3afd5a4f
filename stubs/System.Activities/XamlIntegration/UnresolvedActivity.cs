// Stand-in for the workflow runtime's XAML loading (System.Activities.XamlIntegration): an element
// of a workflow file whose type is not loaded here (an activity package's activity). It keeps the
// element's name, namespace, attributes, member values and children, so the tree can be walked.
using System.Activities.Statements;
using System.Xml.Linq;

namespace System.Activities.XamlIntegration
{
    public sealed class UnresolvedActivity : Activity, IChildActivities
    {
        internal UnresolvedActivity(XElement element)
        {
            Element = element;
            DisplayName = element.Name.LocalName;
            TypeArguments = element.Attribute(XName.Get("TypeArguments", WorkflowXamlReader.XamlNamespace))?.Value;
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != WorkflowXamlReader.XamlNamespace))
            {
                Attributes[attribute.Name.LocalName] = attribute.Value;
            }
        }

        /// <summary>The element as the file has it.</summary>
        public XElement Element { get; }

        /// <summary>The XML namespace of the element (the package's XAML namespace or a clr-namespace).</summary>
        public string Namespace => Element.Name.NamespaceName;

        /// <summary>The element's name: the activity's type name.</summary>
        public string TypeName => Element.Name.LocalName;

        /// <summary>The x:TypeArguments of a generic activity, as written.</summary>
        public string TypeArguments { get; }

        /// <summary>The element's attributes by local name (attached ones as "Owner.Member").</summary>
        public IDictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        /// <summary>The values of member elements ("Type.Member"): text, one object, a list, or a dictionary by x:Key.</summary>
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        /// <summary>The element's content: child elements that are not member elements.</summary>
        public IList<object> Content { get; } = new List<object>();

        internal void AddContent(object value) => Content.Add(value);

        IEnumerable<Activity> IChildActivities.GetChildren()
        {
            var children = new List<Activity>();
            foreach (var value in Properties.Values.Concat(Content))
            {
                WorkflowInspectionServices.AddChildren(value, children);
            }
            return children;
        }
    }
}
