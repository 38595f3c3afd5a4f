/*
 * Holds the outcome of resolving a XAML type: the resolved type, which stays null until set, and a
 * duplicate-free set of type specifications that could not be resolved.
 */
using System.Collections.Generic;
using System.Xaml;

namespace UiPath.ActivityCompiler.Preprocessing
{
    public class XamlTypeResolution
    {
        public XamlType ResolvedXamlType { get; internal set; }
        public HashSet<string> UnknownTypeSpecifications { get; private set; }

        public XamlTypeResolution()
        {
            ResolvedXamlType = null;
            UnknownTypeSpecifications = new HashSet<string>();
        }
    }
}
