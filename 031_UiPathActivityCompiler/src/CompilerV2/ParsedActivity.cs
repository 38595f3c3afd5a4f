/*
 * Holds the syntax trees, metadata and naming data for one parsed activity, plus an optional
 * compiled .resx payload. GetResourceDescription turns that payload into a Roslyn
 * ResourceDescription named with a ".resources" suffix, or returns null when no resource name is
 * set.
 */
using System.IO;
using UiPath.ActivitiesMetadata;
using UiPath.ActivityCompiler.Interfaces;
using Microsoft.CodeAnalysis;
using UiPath.ActivityCompiler.Utils;

namespace UiPath.ActivityCompiler.CompilerV2
{
    internal sealed class ParsedActivity : IParsedActivity
    {
        public SyntaxTree ActivityTree { get; set; }
        public SyntaxTree ViewModelTree { get; set; }
        public SyntaxTree ExpressionsTree { get; set; }
        public ActivityInformation Metadata { get; set; }
        public string RelativePath { get; set; }

        /// <inheritdoc />
        public string OutputAssemblyName { get; set; }

        /// <inheritdoc />
        public string XamlHash { get; set; }

        /// <inheritdoc />
        public string TypeName { get; set; }

        /// <summary>
        /// Resource .resx name and content for .resources embedded resource
        /// </summary>
        public ActivityResource Resource { get; set; }

        public ResourceDescription GetResourceDescription()
        {
            // The null-conditional covers both a missing Resource and an empty Name, so a null
            // result means nothing is embedded.
            if (string.IsNullOrEmpty(Resource?.Name))
            {
                return null;
            }
            
            return new ResourceDescription(
                Resource.Name + ".resources",
                () => new MemoryStream(Resource.Bytes),
                isPublic: true);
        }
    }

    internal record ActivityResource
    {
        public string Name { get; init; }
        public byte[] Bytes { get; init; }
    }
}
