/*
 * Extends the generic workflow model with trigger facts read from the XAML: whether expressions
 * are C#, the start-triggers activity, and a top-level trigger activity with its event-argument
 * type and scheduling mode. Everything is computed once in the constructor from the activities the
 * base constructor has already collected. A trigger activity found without a TriggerEventArgs
 * member argument makes construction throw InvalidWorkflowException, which callers such as the
 * index scan do not catch.
 */
using System.Activities;
using System.Linq;
using System.Xaml;
using System.Xml.Linq;

namespace UiPath.TriggersProcessor.LocalTriggers.XmlTransform
{
    public class TriggerWorkflowModel : WorkflowModel
    {
        /// <summary>
        /// XAML language namespace, used to reach x:Members and x:Property under the root.
        /// </summary>
        private readonly XNamespace xNs;
        public bool IsCharpExpressionLanguage { get; set; }
        public ActivityModel StartTriggersActivity { get; set; }
        public ActivityModel TriggerActivity { get; set; }
        public string TriggerEventArgsTypeWithNamespace { get; set; }
        public string SchedulingMode { get; set; }

        public TriggerWorkflowModel(XDocument xDoc, string workflowRelativeName) : base(xDoc, workflowRelativeName)
        {
            xNs = "http://schemas.microsoft.com/winfx/2006/xaml";
            // C# is detected from a root attribute or a direct root child element with that local
            // name whose value is C#; anything else counts as not C#.
            IsCharpExpressionLanguage = RootOtherAttributes.Exists(a => a.Name.LocalName == "ExpressionActivityEditor.ExpressionActivityEditor" && a.Value == "C#")
                || XDocument.Root.Elements().Any(d => d.Name.LocalName == "ExpressionActivityEditor.ExpressionActivityEditor" && d.Value == "C#");
            StartTriggersActivity = Activities.Find(IsStartTriggersActivity);
            TriggerActivity = SearchForTriggerActivity();
            if (TriggerActivity != null)
            {
                // Looks only at x:Members directly under the root for an x:Property named
                // TriggerEventArgs.
                var contextualArgument = XDocument.Root?.Element(xNs + nameof(XamlLanguage.Members))?.Elements(xNs + nameof(XamlLanguage.Property))
                    .FirstOrDefault(p => p.Attribute(nameof(XamlLanguage.Name))?.Value == "TriggerEventArgs");
                if (contextualArgument == null)
                {
                    throw new InvalidWorkflowException($"Workflow {workflowRelativeName} doesn't have a trigger argument. Please re-add your trigger.");
                }

                string typeW = contextualArgument.Attribute("Type")?.Value;
                // Example: InArgument(ui:Args) gives ui:Args, since 11 is the length of
                // InArgument( and 12 also counts the closing parenthesis; any other form leaves
                // the type null.
                if (typeW != null && typeW.StartsWith("InArgument(") && typeW.EndsWith(')'))
                {
                    TriggerEventArgsTypeWithNamespace = typeW.Substring(11, typeW.Length - 12);
                }

                SchedulingMode = TriggerActivity.Properties[nameof(SchedulingMode)].FirstOrDefault() ?? "Sequential";
            }
        }

        /// <summary>
        /// True only for a StartTriggers activity whose WorkflowFileName is given as an attribute
        /// or as a property element; any exception while checking counts as false.
        /// </summary>
        private bool IsStartTriggersActivity(ActivityModel activity)
        {
            try
            {
                if (activity.Name != "StartTriggers") return false;
                if (activity.Properties["WorkflowFileName"].Any()) return true;
                if (activity.XElement.Descendants().FirstOrDefault(d => d.Name.LocalName == "StartTriggers.WorkflowFileName") != null) return true;
            }
            catch
            {
                // ignored
            }

            return false;
        }

        private ActivityModel SearchForTriggerActivity()
        {
            // Candidates carry both SchedulingMode and TriggerId attributes; the first in document
            // order with no TriggerScope, StateMachine, known flowchart or CommentOut ancestor is
            // returned, else null.
            foreach (var triggerActivity in Activities.Where(a => a.Properties[nameof(SchedulingMode)].Any() && a.Properties["TriggerId"].Any()))
            {
                var parentElement = triggerActivity.XElement.Parent;
                // Walks up to the root: breaking on a container leaves parentElement set, so the
                // candidate is skipped, while running off the top leaves it null, so a trigger
                // under a plain sequence is accepted.
                for (; parentElement != null; parentElement = parentElement.Parent)
                {
                    if (parentElement.Name.LocalName == "TriggerScope" ||
                        parentElement.Name.LocalName == "StateMachine" ||
                        Constants.IsKnownFlowchartSimpleName(parentElement.Name.LocalName) ||
                        parentElement.Name.LocalName == "CommentOut")
                    {
                        break;
                    }
                }

                if (parentElement == null) return triggerActivity;
            }

            return null;
        }
    }
}
