/*
 * Reads workflow XAML files to get their arguments and assembly references. The fast paths build a
 * reduced document holding only the root element and the nodes needed, then load it as a
 * DynamicActivity or pull reference names from the copied node with a regex; GetWorkflowArguments
 * loads the whole file instead. When nothing usable is found, each method returns an empty
 * sequence.
 */
using System;
using System.Activities;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using UiPath.Studio.Plugin.Workflow.Contracts.WorkflowHandling;
using UiPath.Studio.Plugin.Workflow.Services.Interfaces;
using UiPath.Studio.Plugin.Workflow.Shared.Utilities;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Studio.Workflow.Shared.Utilities
{
    public static class WorkflowContentExtractor
    {
        public static IEnumerable<WorkflowArgumentInfoEx> GetWorkflowArgumentsFast(string file)
        {
            // Only the root, its attributes and the argument-related nodes are loaded, not the
            // workflow body.
            var dynamicActivity = CreateActivity(file, ReadArgumentsXmlNode);
            if (dynamicActivity is null)
            {
                return Enumerable.Empty<WorkflowArgumentInfoEx>();
            }

            return dynamicActivity.Properties.EnumerateArguments();
        }

        public static IEnumerable<WorkflowArgumentInfoEx> GetWorkflowArguments(string file)
        {
            // Full load of the file; a root that is not a DynamicActivity gives an empty result.
            var dynamicActivity = ActivityXamlServices.Load(new StringReader(File.ReadAllText(file))) as DynamicActivity;
            if (dynamicActivity is null)
            {
                return Enumerable.Empty<WorkflowArgumentInfoEx>();
            }
            return dynamicActivity.Properties.EnumerateArguments();
        }

        public static IEnumerable<string> GetWorkflowReferencesFast(string file)
        {
            string references;
            var sb = new StringBuilder();

            // DTDs are ignored rather than processed.
            using (var reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                ReadReferencesXmlNode(reader, sb);
                references = sb.ToString();
            }

            if (string.IsNullOrEmpty(references))
            {
                return Enumerable.Empty<string>();
            }

            // Since '.' does not match a newline, each match stays within one line of the indented
            // node text, giving one reference per match.
            return Regex.Matches(references, "<AssemblyReference>(?<reference>.*)</AssemblyReference>")
                .OfType<Match>()
                .Select(m => m.Groups["reference"].Value)
                .ToList();
        }

        private static DynamicActivity CreateActivity(string file, Action<XmlReader, StringBuilder, string> filteredRead)
        {
            // Null when the file has no Activity element or nothing was produced.
            var dynamicContent = XmlReaderExtensions.FilterReadWorkflowXaml(file, filteredRead);
            if (string.IsNullOrEmpty(dynamicContent))
            {
                return null;
            }

            return ActivityXamlServices.Load(new StringReader(dynamicContent)) as DynamicActivity;
        }

        private static void ReadArgumentsXmlNode(XmlReader reader, StringBuilder sb, string className)
        {
            // Member elements are named with the this: prefix plus the class name, e.g. class Main
            // gives the prefix this:Main.
            var activityPlaceholderId = "this:" + className;
            // The order matters: this scan stops once x:Members is copied, and the prefix scan
            // below goes on from that reader position, so those elements must follow x:Members.
            reader.FilterReadXmlNode(sb, "x:Members",
                () => { return reader.Name == "TextExpression.NamespacesForImplementation"; });

            // Without an x:Class value there is no prefix to match, so only x:Members is
            // collected.
            if (className != null)
            {
                reader.FilterReadXmlNodesStartsWith(sb, activityPlaceholderId,
                    () => { return reader.Name == "TextExpression.NamespacesForImplementation"; });
            }
        }

        private static void ReadReferencesXmlNode(XmlReader reader, StringBuilder sb)
        {
            // Scanning stops at the first Sequence, StateMachine or known flowchart element, where
            // the body begins, so a references node placed after it is not found.
            var rootNodes = new string[] { "Sequence", "StateMachine" };

            reader.FilterReadXmlNode(sb, "TextExpression.ReferencesForImplementation",
                () =>
                {
                    var nodeName = reader.Name;
                    return nodeName != null && (rootNodes.Contains(nodeName) ||
                                                System.Activities.Presentation.Common.Constants.KnownActivityTypeNameUtils.IsKnownFlowchartSimpleName(nodeName));
                });
        }
    }
}
