using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace UiPath.Studio.ProjectCompiler.LocalizationResources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal class strings
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                ResourceManager resourceManager = new ResourceManager("UiPath.Studio.ProjectCompiler.LocalizationResources.strings", typeof(strings).Assembly);
                resourceMan = resourceManager;
            }
            return resourceMan;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }

    internal static string CodedWorkflowInvalidInstrumentation => ResourceManager.GetString("CodedWorkflowInvalidInstrumentation", resourceCulture);

    internal static string CompileCancelledOrTimedOut => ResourceManager.GetString("CompileCancelledOrTimedOut", resourceCulture);

    internal static string CompileFailed => ResourceManager.GetString("CompileFailed", resourceCulture);

    internal static string CompileFailed_NameWasNotFoundInNamespace => ResourceManager.GetString("CompileFailed_NameWasNotFoundInNamespace", resourceCulture);

    internal static string CompilerNotFound => ResourceManager.GetString("CompilerNotFound", resourceCulture);

    internal static string CompilerProgressDurationUnit => ResourceManager.GetString("CompilerProgressDurationUnit", resourceCulture);

    internal static string CompilingActivities => ResourceManager.GetString("CompilingActivities", resourceCulture);

    internal static string DialogCompileFailed => ResourceManager.GetString("DialogCompileFailed", resourceCulture);

    internal static string ErrorMessageBox_Title => ResourceManager.GetString("ErrorMessageBox_Title", resourceCulture);

    internal static string InfoMessageBox_Title => ResourceManager.GetString("InfoMessageBox_Title", resourceCulture);

    internal static string Repairing_Service_Status => ResourceManager.GetString("Repairing_Service_Status", resourceCulture);

    internal static string Repairing_Services => ResourceManager.GetString("Repairing_Services", resourceCulture);

    internal static string RepairingFailed => ResourceManager.GetString("RepairingFailed", resourceCulture);

    internal static string StartPageView_TemplatesLabel => ResourceManager.GetString("StartPageView_TemplatesLabel", resourceCulture);

    internal static string StatusBar_BuildingPackage => ResourceManager.GetString("StatusBar_BuildingPackage", resourceCulture);

    internal static string StatusBar_PublishingPackage => ResourceManager.GetString("StatusBar_PublishingPackage", resourceCulture);

    internal static string StatusBar_SigningPackage => ResourceManager.GetString("StatusBar_SigningPackage", resourceCulture);

    internal static string TemplatesPageView_CustomPublishMessage => ResourceManager.GetString("TemplatesPageView_CustomPublishMessage", resourceCulture);

    internal static string TestPackageName => ResourceManager.GetString("TestPackageName", resourceCulture);

    internal strings()
    {
    }
}
