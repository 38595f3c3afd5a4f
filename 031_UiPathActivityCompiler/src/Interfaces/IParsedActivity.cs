/*
 * Contract for one parsed activity: its activity, view model and expressions syntax trees,
 * metadata, relative path, output assembly, XAML hash, type name and resource.
 */
using Microsoft.CodeAnalysis;
using UiPath.ActivitiesMetadata;
using UiPath.ActivityCompiler.Constants;
using UiPath.ActivityCompiler.CompilerV2;
using UiPath.ActivityCompiler.Utils;

namespace UiPath.ActivityCompiler.Interfaces
{
    internal interface IParsedActivity
    {
        Microsoft.CodeAnalysis.SyntaxTree ActivityTree { get; set; }
        Microsoft.CodeAnalysis.SyntaxTree ViewModelTree { get; set; }
        Microsoft.CodeAnalysis.SyntaxTree ExpressionsTree { get; set; }
        UiPath.ActivitiesMetadata.ActivityInformation Metadata { get; set; }
        string RelativePath { get; set; }
        string OutputAssemblyName { get; set; }
        string XamlHash { get; set; }
        string TypeName { get; set; }
        ActivityResource Resource { get; set; }
        /// <summary>
        /// Returns a Roslyn ResourceDescription, the same type ICompilerService.Emit takes as a
        /// manifest resource.
        /// </summary>
        ResourceDescription GetResourceDescription();
    }
}
