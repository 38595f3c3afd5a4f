using System.Collections.Generic;
using System.Xml.Linq;

namespace UiPath.Studio.Plugin.Workflow.Contracts.WorkflowHandling
{
    /// <summary>
    /// Contract for handling XAML types the loader cannot resolve; callers pass the raw XAML text
    /// and its parsed document together to Load.
    /// </summary>
    public interface IUnknowXamlTypeService
    {
        void Load(string xamlContent, XDocument document);

        /// <summary>
        /// Gets a modified XAML type definition with sequential placeholders
        /// </summary>
        /// <param name="xamlTypeDefinition">The original XAML type definition</param>
        /// <returns>A modified XAML type definition with sequential placeholders</returns>
        string GetModifiedXamlTypeDefinition(string xamlTypeDefinition, out List<string> errorMessages);

        /// <summary>
        /// Takes the error list produced by GetModifiedXamlTypeDefinition.
        /// </summary>
        void AddInvalidTypeAnnotation(XElement element, List<string> errorMessages);

        void EnsureAssemblyReference();
    }
}
