/*
 * Parses a workflow XAML document into lookups used by trigger processing: root namespace
 * prefixes, the other root attributes, the TextExpression namespace and reference lists, and every
 * element that counts as an activity. Everything is computed once in the constructor. A null
 * document leaves all these collections null, and only the document and relative name are set. The
 * parameterless constructor sets nothing at all.
 */
using System.Activities.Presentation.ViewState;
using System.Linq;
using System.Xml.Linq;

namespace UiPath.TriggersProcessor.LocalTriggers.XmlTransform
{
    public class WorkflowModel
    {
        /// <summary>
        /// Namespace URI mapped to its prefix, with the default namespace removed.
        /// </summary>
        public Dictionary<string, string> RootNamespaces { get; set; }
        public List<XAttribute> RootOtherAttributes { get; set; }
        public List<string> NamespacesForImplementation { get; set; }
        public List<string> ReferencesForImplementation { get; set; }
        public List<ActivityModel> Activities { get; set; }

        public XDocument XDocument { get; set; }
        public string WorkflowRelativeName { get; set; }

        public WorkflowModel()
        {

        }

        public WorkflowModel(XDocument xDoc, string workflowRelativeName)
        {

            XDocument = xDoc;
            if (XDocument != null)
            {
                // Populate RootNamespaces
                var namespaceAttributes = XDocument.Root.Attributes().Where(a => a.IsNamespaceDeclaration);
                // Groups declarations by prefix, then by URI, keeping the first prefix for each
                // URI; example: xmlns="A" followed by xmlns:a="A" maps A to the empty prefix.
                RootNamespaces = namespaceAttributes.GroupBy(a => a.Name.Namespace == XNamespace.None ? string.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value))
                    .GroupBy(a => a.First().NamespaceName, a => a.Key)
                    .ToDictionary(g => g.Key, g => g.First());

                // Drops the entry whose prefix is empty, which is the default namespace; when none
                // exists, the default pair's null key becomes the empty string for Remove.
                RootNamespaces.Remove(RootNamespaces.FirstOrDefault(kv => string.IsNullOrEmpty(kv.Value)).Key ?? string.Empty);

                // Root attributes other than namespace declarations; TriggerWorkflowModel searches
                // these for the expression language setting.
                RootOtherAttributes = XDocument.Root.Attributes().Except(namespaceAttributes).ToList();

                // Populate NamespacesForImplementation
                NamespacesForImplementation = XDocument.Root.Element(XDocument.Root.GetDefaultNamespace() + "TextExpression.NamespacesForImplementation")?.Elements()
                    .First().Elements().Select(e => e.Value).ToList() ?? new List<string>();

                // Populate ReferencesForImplementation
                ReferencesForImplementation = XDocument.Root.Element(XDocument.Root.GetDefaultNamespace() + "TextExpression.ReferencesForImplementation")?.Elements()
                    .First().Elements().Select(e => e.Value).ToList() ?? new List<string>();

                // Populate Activities
                Activities = XDocument.Root.Descendants().Where(IsActivity).Select(d => new ActivityModel
                {
                    Name = d.Name.LocalName,
                    DisplayName = d.Attribute("DisplayName")?.Value,
                    IdRef = d.Attributes().FirstOrDefault(a => a.Name.LocalName == $"WorkflowViewState.{WorkflowViewState.IdRefProperty.MemberName}")?.Value,
                    Properties = d.Attributes().ToLookup(a => a.Name.LocalName, a => a.Value),
                    XElement = d
                }).ToList();
            }
            WorkflowRelativeName = workflowRelativeName;
        }

        /// <summary>
        /// An element is an activity if it has a DisplayName, or both TriggerId and SchedulingMode,
        /// or is a StartTriggers element with WorkflowFileName; only attributes without a namespace
        /// match. Matches become ActivityModels in document order, with all attributes as
        /// Properties.
        /// </summary>
        private bool IsActivity(XElement d)
        {
            if (d.Attribute("DisplayName") != null) return true;
            if (d.Attribute("TriggerId") != null && d.Attribute("SchedulingMode") != null) return true;
            if (d.Name.LocalName == "StartTriggers" && d.Attribute("WorkflowFileName") != null) return true;
            return false;
        }
    }
}
