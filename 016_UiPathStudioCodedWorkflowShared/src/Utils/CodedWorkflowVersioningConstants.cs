/*
 * Collects the lowest versions of the coded-workflows package that various features need and
 * exposes each as a package requirement under that one package name.
 */
using NuGet.Versioning;
using UiPath.Activities.Contracts;
using UiPath.NuGet;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils;

public class CodedWorkflowVersioningConstants
{
    public const string CodedWorkflowsPackageName = "UiPath.CodedWorkflows";
        
    /// <summary>
    /// The prerelease label ranks this version below a plain 23.8.0 in semantic-version order.
    /// </summary>
    public static readonly SemanticVersion MinVersionForORGenerationCodedWorkflows = new (23,8,0,"preview");

    private static readonly SemanticVersion MinVersionForInstallingCodedWorkflows = new (24,4,2);
    private static readonly SemanticVersion MinVersionForCodedWorkflows = new (24,4,2);
    private static readonly SemanticVersion MinVersionForAsyncEnrichementCodedWorkflows = new (23,10,1);
    private static readonly SemanticVersion MinVersionForPublishingCodedWorkflows = new (24,10,1);
        
    /// <summary>
    /// Each property creates a new package on every read from the version's string form; the
    /// general and install thresholds hold the same value yet stay separate fields.
    /// </summary>
    public static Package MinimumRequirementPackageCodedWorkflows => new Package(CodedWorkflowsPackageName, MinVersionForCodedWorkflows.ToString())!;
    public static Package MinimumRequirementInstallPackageCodedWorkflows => new Package(CodedWorkflowsPackageName, MinVersionForInstallingCodedWorkflows.ToString())!;
    public static Package MinimumRequirementPackageCodedWorkflowsORGeneration => new Package(CodedWorkflowsPackageName, MinVersionForORGenerationCodedWorkflows.ToString())!;
    public static Package MinimumRequirementAsyncEnrichementPackageCodedWorkflows => new Package(CodedWorkflowsPackageName, MinVersionForAsyncEnrichementCodedWorkflows.ToString())!;
    public static Package MinimumRequirementPublishingCodedWorkflows => new Package(CodedWorkflowsPackageName, MinVersionForPublishingCodedWorkflows.ToString())!;
}
