using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace UiPath.WebService.AssemblyGeneration.LocalizationResources
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ErrorMessages
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ErrorMessages()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("UiPath.WebService.AssemblyGeneration.LocalizationResources.ErrorMessages", typeof(ErrorMessages).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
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

        public static string DuplicateCollectionVariables
        {
            get
            {
                return ResourceManager.GetString("DuplicateCollectionVariables", resourceCulture);
            }
        }

        public static string DuplicateEnvironmentsInWorkspace
        {
            get
            {
                return ResourceManager.GetString("DuplicateEnvironmentsInWorkspace", resourceCulture);
            }
        }

        public static string SoapNotSupported
        {
            get
            {
                return ResourceManager.GetString("SoapNotSupported", resourceCulture);
            }
        }

        public static string TooManyRequest
        {
            get
            {
                return ResourceManager.GetString("TooManyRequest", resourceCulture);
            }
        }

        public static string TooManyRequest_ExternalInfo
        {
            get
            {
                return ResourceManager.GetString("TooManyRequest_ExternalInfo", resourceCulture);
            }
        }
    }
}
