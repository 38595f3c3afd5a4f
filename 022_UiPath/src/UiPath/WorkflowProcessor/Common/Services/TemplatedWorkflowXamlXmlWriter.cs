/*
 * Writes workflow XAML and, when the root's namespace declarations include the designer or
 * debugger namespaces, adds a markup-compatibility declaration ahead of the root object and an
 * Ignorable member listing those prefixes as its first member. A depth counter, raised by
 * WriteStartObject and WriteGetObject and lowered by WriteEndObject, limits tracking to
 * declarations written before the root object starts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xaml;

namespace UiPath.WorkflowProcessor.Common.Services;

/// <summary>
/// XamlXmlWriter that keeps track of the namespaces decalred in the root node and inserts Markup Compatibility namespace with an Ignorable list if needed.
/// </summary>
internal sealed class TemplatedWorkflowXamlXmlWriter : XamlXmlWriter
{
    private const string Mc = "http://schemas.openxmlformats.org/markup-compatibility/2006";
    private const string Design = "http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation";
    private const string Design2010 = "http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation";
    private const string DebugSymbol = "http://schemas.microsoft.com/netfx/2010/xaml/activities/debugger";
    private const string McPrefix = "mc";
    private const string IgnorableXamlDirectiveName = "Ignorable";

    /// <summary>
    /// Object nesting depth; zero means the root object has not started, so declarations seen now
    /// belong to the root.
    /// </summary>
    private int _currentDepth;
    private readonly HashSet<string> _namespacesPrefixes;
    private readonly HashSet<string> _ignorableNamespacesPrefixes;

    public TemplatedWorkflowXamlXmlWriter(TextWriter textWriter, XamlSchemaContext schemaContext)
        : base(textWriter, schemaContext)
    {
        _namespacesPrefixes = new HashSet<string>();
        _ignorableNamespacesPrefixes = new HashSet<string>();
    }

    public override void WriteNamespace(NamespaceDeclaration namespaceDeclaration)
    {
        // Declarations at deeper levels pass through untracked, so their prefixes never reach the
        // Ignorable list.
        if (_currentDepth == 0)
        {
            _namespacesPrefixes.Add(namespaceDeclaration.Prefix);

            if (Namespaces.ShouldIgnoreNamespace(namespaceDeclaration.Namespace))
            {
                _ignorableNamespacesPrefixes.Add(namespaceDeclaration.Prefix);
            }
        }

        base.WriteNamespace(namespaceDeclaration);
    }

    public override void WriteStartObject(XamlType type)
    {
        // The declaration is written before base.WriteStartObject because a XAML namespace
        // declaration must precede its object; at depth zero it joins the prefix set but not the
        // ignorable set.
        if (_currentDepth == 0 && _ignorableNamespacesPrefixes.Count > 0)
        {
            this.WriteNamespace(Namespaces.GetMcNamespaceDeclaration(_namespacesPrefixes));
        }

        base.WriteStartObject(type);

        if (_currentDepth == 0 && _ignorableNamespacesPrefixes.Count > 0)
        {
            this.WriteStartMember(Namespaces.IgnorableXamlDirective);
            // For example, root prefixes sap2010 and sads give the value "sap2010 sads", in set
            // enumeration order.
            this.WriteValue(string.Join(" ", _ignorableNamespacesPrefixes));
            this.WriteEndMember();
            _ignorableNamespacesPrefixes.Clear();
        }

        _currentDepth++;
    }

    public override void WriteEndObject()
    {
        _currentDepth--;

        base.WriteEndObject();
    }

    public override void WriteGetObject()
    {
        _currentDepth++;

        base.WriteGetObject();
    }

    internal static class Namespaces
    {
        public static readonly XamlDirective IgnorableXamlDirective = new XamlDirective(Mc, IgnorableXamlDirectiveName);

        public static bool ShouldIgnoreNamespace(string ns)
        {
            return ns == Design2010 || ns == DebugSymbol || ns == Design;
        }

        public static NamespaceDeclaration GetMcNamespaceDeclaration(HashSet<string> prefixes)
        {
            string generatedPrefix = GenerateMcPrefix(prefixes);
            return new NamespaceDeclaration(Mc, generatedPrefix);
        }

        private static string GenerateMcPrefix(HashSet<string> prefixes)
        {
            // If "mc" is already declared, a dash-free GUID is appended so the new prefix cannot
            // clash, giving "mc" plus 32 hex digits.
            if (prefixes.Contains(McPrefix))
            {
                return $"{McPrefix}{System.Guid.NewGuid().ToString().Replace("-", "")}";
            }

            return McPrefix;
        }
    }
}
