/*
 * XmlReader helpers that copy chosen parts of a XAML file into a smaller XML string.
 * FilterReadWorkflowXaml rebuilds the root element with all its attributes, lets a callback append
 * chosen child nodes from the same forward-only reader, then closes the root. The filter methods
 * scan forward, append matching elements as text and stop on a caller's condition. Copies go
 * through a writer that keeps prefixes as plain name text and drops namespace URIs, so copied
 * nodes carry no namespace declarations and rely on those copied from the root.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace UiPath.Studio.Plugin.Workflow.Shared.Utilities
{
    internal static class XmlReaderExtensions
    {
        internal static string FilterReadWorkflowXaml(string file, Action<XmlReader, StringBuilder, string> readContent)
        {
            StringBuilder result = new StringBuilder();
            string className = null;

            using (XmlReader reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                // Moves to the first Activity element; null tells callers there is nothing to
                // load.
                if (!reader.ReadToDescendant("Activity"))
                {
                    return null;
                }

                // The name keeps any prefix, and the same text closes the element at the end.
                var rootName = reader.Name;
                result.AppendLine($"<{rootName}");

                // Every attribute, namespace declarations included, is copied as name="value"
                // text, and x:Class is kept for the callback.
                while (reader.MoveToNextAttribute())
                {
                    if (reader.NodeType == XmlNodeType.Attribute)
                    {
                        if (reader.Name == "x:Class")
                        {
                            className = reader.Value;
                        }

                        string text = reader.ReadOuterXml();
                        result.AppendLine(text);
                    }
                }

                result.AppendLine(">");

                // The callback reads on from the root element's position and must take what it
                // needs before the reader is disposed.
                readContent.Invoke(reader, result, className);

                result.AppendLine($"</{rootName}>");
            }

            return result.ToString();
        }

        /// <summary>
        /// Appends every element whose name passes the predicate until stopCondition holds at an
        /// element.
        /// </summary>
        internal static void FilterReadXmlNode(this XmlReader reader,
            StringBuilder sb,
            Func<string, bool> shouldReadNodeName,
            Func<bool> stopCondition)
        {
            // A copy leaves the reader on the node after the element, so advance is cleared to
            // examine that node without a Read that would skip it.
            bool advance = true;
            while (!advance || reader.Read())
            {
                advance = true;
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (shouldReadNodeName(reader.Name))
                    {
                        var text = reader.ReadOuterXmlWithoutNamespaceDeclaration();
                        sb.AppendLine(text);
                        advance = false;
                    }

                    // After a copy this tests the node that followed the copied element.
                    if (stopCondition())
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the first element with exactly this name and stops; it also stops, copying
        /// nothing, at the first element meeting stopCondition.
        /// </summary>
        internal static void FilterReadXmlNode(this XmlReader reader,
            StringBuilder sb,
            string nodeName,
            Func<bool> stopCondition)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == nodeName)
                    {
                        var text = reader.ReadOuterXmlWithoutNamespaceDeclaration();
                        sb.AppendLine(text);
                        break;
                    }

                    if (stopCondition())
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same loop as the predicate overload but matching by name prefix, e.g. this:Main matches
        /// this:Main.Value.
        /// </summary>
        internal static void FilterReadXmlNodesStartsWith(this XmlReader reader,
            StringBuilder sb,
            string nodeName,
            Func<bool> stopCondition)
        {
            bool advance = true;
            while (!advance || reader.Read())
            {
                advance = true;
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name.StartsWith(nodeName))
                    {
                        var text = reader.ReadOuterXmlWithoutNamespaceDeclaration();
                        sb.AppendLine(text);
                        advance = false;
                    }

                    if (stopCondition())
                    {
                        break;
                    }
                }
            }
        }

        internal static string ReadOuterXmlWithoutNamespaceDeclaration(this XmlReader reader)
        {
            // Any other node kind is passed by one Read and yields empty text.
            if (reader.NodeType != XmlNodeType.Attribute && reader.NodeType != XmlNodeType.Element)
            {
                reader.Read();
                return string.Empty;
            }

            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            using (XmlWriter xtw = CreateXmlWriter(sw))
            {
                // An attribute is written as name and value, and the reader is put back on the
                // attribute.
                if (reader.NodeType == XmlNodeType.Attribute)
                {
                    xtw.WriteStartAttribute(reader.Prefix, reader.LocalName, reader.NamespaceURI);
                    WriteAttributeValue(reader, xtw);
                    xtw.WriteEndAttribute();
                }
                else
                {
                    // Copies the element with its subtree and leaves the reader after its end;
                    // false leaves default attributes out.
                    xtw.WriteNode(reader, false);
                }
            }

            // The writer is disposed first so its buffered output reaches the StringWriter.
            return sw.ToString();
        }

        private static XmlWriter CreateXmlWriter(StringWriter sw)
        {
            return new NoNamespaceXmlWriter(sw);
        }

        private static void WriteAttributeValue(XmlReader reader, XmlWriter xtw)
        {
            string name = reader.Name;
            // ReadAttributeValue walks the value's text and entity parts and leaves the reader on
            // one of them, so MoveToAttribute returns it to the attribute by name.
            while (reader.ReadAttributeValue())
            {
                xtw.WriteString(reader.Value);
            }

            reader.MoveToAttribute(name);
        }

        /// <summary>
        /// Writes names as plain text with no namespace, so no xmlns declarations are emitted, and
        /// indents the output.
        /// </summary>
        private sealed class NoNamespaceXmlWriter : XmlTextWriter
        {
            public NoNamespaceXmlWriter(TextWriter output)
                : base(output)
            {
                Formatting = Formatting.Indented;
            }

            /// <summary>
            /// Writes nothing, so no XML declaration appears in a copied fragment.
            /// </summary>
            public override void WriteStartDocument() { }

            public override void WriteStartAttribute(string prefix, string localName, string ns)
            {
                if (!String.IsNullOrEmpty(prefix))
                {
                    localName = prefix + ":" + localName;
                }
                // E.g. prefix x and local name Key become an attribute named x:Key with no
                // namespace.
                base.WriteStartAttribute(String.Empty, localName, String.Empty);
            }

            public override void WriteStartElement(string prefix, string localName, string ns)
            {
                if (!String.IsNullOrEmpty(prefix))
                {
                    localName = prefix + ":" + localName;
                }
                base.WriteStartElement(String.Empty, localName, String.Empty);
            }
        }
    }
}
