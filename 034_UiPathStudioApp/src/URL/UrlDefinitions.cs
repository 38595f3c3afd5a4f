/*
 * Holds help and documentation web addresses as compile-time string constants. Most of them append
 * a page path, and sometimes a '#' fragment, to StudioUrlBase. Those constants keep its {0} and
 * {1} composite-format placeholders, so they must be filled with string.Format before use. A few
 * constants stand alone with their own placeholders or none. Const concatenation is folded at
 * compile time, so each value is fixed wherever it is referenced.
 */
namespace UiPath.Studio.App.URL;

public static class UrlDefinitions
{
    /// <summary>
    /// Has no placeholders, so string.Format returns it unchanged.
    /// </summary>
    public const string AssistantTutorialUrl = "https://docs.uipath.com/robot/docs/uipath-assistant";

    /// <summary>
    /// Shared prefix with two placeholders. Formatting it with fewer than two arguments throws
    /// FormatException, and editing it changes every constant built on it.
    /// </summary>
    public const string StudioUrlBase = "https://docs.uipath.com/{0}/studio/standalone/{1}/user-guide";

    public const string BreakpointSettingsHelpUrlFormat = StudioUrlBase + "/the-breakpoints-panel";
    public const string CommonSignInErrorsUrlFormat = StudioUrlBase + "/signing-in-to-your-account#common-sign-in-errors";

    public const string ServicesStudioConnectsToUrlFormat = StudioUrlBase + "/services-studio-connects-to";
    public const string CSharpLangHelpUrlFormat = StudioUrlBase + "/the-user-interface#section-c-language";
    public const string EntitiesInstallerHelpUrlFormat = StudioUrlBase + "/importing-entities";
    public const string ExpressionEditorHelpUrlFormat = StudioUrlBase + "/the-user-interface#the-expression-editor";
    public const string TypeBrowserHelpUrlFormat = StudioUrlBase + "/managing-variables#browsing-for-net-variable-types";
    /// <summary>
    /// Not built on StudioUrlBase; it has its own {0} and {1} slots, with {0} inside the 'lang-'
    /// path segment.
    /// </summary>
    public const string FirstRunSignInHelpUrlFormat = "https://docs.uipath.com/robot/lang-{0}/{1}/docs/first-run-experience-with-interactive-sign-in";
    public const string GovernanceHelpUrlFormat = StudioUrlBase + "/governance";
    public const string ObjectBrowserHelpUrlFormat = StudioUrlBase + "/about-ui-objects-browser";
    /// <summary>
    /// Has no placeholders.
    /// </summary>
    public const string OrchestratorTutorialUrl = "https://docs.uipath.com/orchestrator/docs/introduction";
    public const string PackageExplorerHelpUrlFormat = StudioUrlBase + "/managing-activities-packages";
    public const string RemoteDebuggingHelpUrlFormat = StudioUrlBase + "/remote-debugging";
    public const string RemoteDebuggingConfigureRemoteMachineHelpUrlFormat = StudioUrlBase + "/remote-debugging#configuring-the-robot-on-the-remote-machine";
    public const string SendFeedbackHelpUrlFormat = StudioUrlBase + "/the-user-interface";
    public const string ServiceEditorHelpUrlFormat = StudioUrlBase + "/loading-web-services-in-libraries";
    public const string TemplatesHelpUrlFormat = StudioUrlBase + "/project-templates";
    /// <summary>
    /// Has only a {0} slot, so a single formatting argument is enough.
    /// </summary>
    public const string TestManagerDocumentationUrl = "https://docs.uipath.com/test-suite/lang-{0}/docs/integrating-with-studio";
    public const string WorkflowPublishHelpUrlFormat = StudioUrlBase + "/about-publishing-automation-projects";
    /// <summary>
    /// Has the same prefix shape as StudioUrlBase but ends at release-notes rather than under the
    /// user-guide path.
    /// </summary>
    public const string ReleaseNotesUrlFormat = "https://docs.uipath.com/{0}/studio/standalone/{1}/release-notes";
    /// <summary>
    /// Needs five arguments: {0} and {1} from StudioUrlBase plus {2}, {3} and {4}. For example,
    /// {2}=23, {3}=10 and {4}=1 give the suffix release-notes-2023-10-1, because a literal 20
    /// precedes {2}.
    /// </summary>
    public const string ReleaseNotesLtsUrlFormat = StudioUrlBase + "/release-notes-20{2}-{3}-{4}";
    public const string WorkflowAnalyzerDocumentationUrl = StudioUrlBase + "/about-workflow-analyzer";
    public const string GeneralProjectSettingsDocumentationUrl = StudioUrlBase + "/about-automation-projects#adjusting-project-settings";
    public const string ProjectMigrationDocumentationUrl = StudioUrlBase + "/deprecation-of-the-windows-legacy-compatibility";
    public const string ExportAsLibraryHelpUrlFormat = StudioUrlBase + "/about-libraries#extracting-a-project-as-library";
    public const string CodedAutomationsFormat = StudioUrlBase + "/coded-automations-introduction";
    public const string ExecutionTemplatesUrlFormat = StudioUrlBase + "/execution-templates";
    public const string FileTemplatesWithDataVariationUrlFormat = StudioUrlBase + "/package-file-templates#xbrowser-template";
    public const string FlexLicensingDocUrl = StudioUrlBase + "/about-flex-licensing";
    public const string UnifiedPricingDocUrl = StudioUrlBase + "/about-licensing-unified-pricing";
}
