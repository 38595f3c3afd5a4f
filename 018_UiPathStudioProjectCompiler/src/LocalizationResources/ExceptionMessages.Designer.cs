using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace UiPath.Studio.ProjectCompiler.LocalizationResources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal class ExceptionMessages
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
                ResourceManager resourceManager = new ResourceManager("UiPath.Studio.ProjectCompiler.LocalizationResources.ExceptionMessages", typeof(ExceptionMessages).Assembly);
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

    internal static string PublishError => ResourceManager.GetString("PublishError", resourceCulture);

    internal static string UnableToPackageCodeDueToMissingDependency => ResourceManager.GetString("UnableToPackageCodeDueToMissingDependency", resourceCulture);

    internal static string UnableToSignPackage => ResourceManager.GetString("UnableToSignPackage", resourceCulture);

    internal static string UnableToStopCompiler => ResourceManager.GetString("UnableToStopCompiler", resourceCulture);

    internal ExceptionMessages()
    {
    }
}
