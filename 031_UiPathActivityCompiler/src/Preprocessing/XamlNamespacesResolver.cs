/*
 * Answers XAML namespace queries from one prefix-to-namespace dictionary in both directions:
 * prefix to namespace, namespace to prefix, and listing every declaration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xaml;

namespace UiPath.ActivityCompiler.Preprocessing
{
    public class XamlNamespacesResolver : IXamlNamespaceResolver, INamespacePrefixLookup
    {
        public IDictionary<string, string> DocumentNamespaces { get; private set; }

        public XamlNamespacesResolver(IDictionary<string, string> documentNamespaces)
        {
            DocumentNamespaces = documentNamespaces ?? new Dictionary<string, string>();
        }

        #region IXamlNamespaceResolver Members

        string IXamlNamespaceResolver.GetNamespace(string prefix)
        {
            // An unknown prefix returns null instead of throwing.
            if (DocumentNamespaces.TryGetValue(prefix, out var ns))
            {
                return ns;
            }

            return null;
        }

        IEnumerable<NamespaceDeclaration> IXamlNamespaceResolver.GetNamespacePrefixes()
        {
            return DocumentNamespaces.Select(kvp => new NamespaceDeclaration(kvp.Value, kvp.Key));
        }

        #endregion

        #region INamespacePrefixLookup Members

        string INamespacePrefixLookup.LookupPrefix(string ns)
        {
            // Returns the first prefix, in enumeration order, that maps to ns. When nothing
            // matches it returns null, because the default pair has a null key.
            return DocumentNamespaces.FirstOrDefault(kvp => kvp.Value == ns).Key;
        }

        #endregion
    }
}
