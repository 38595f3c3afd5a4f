namespace UiPath.Studio.ProjectPackager.LocalizationResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ExceptionMessages {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ExceptionMessages() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("UiPath.Studio.ProjectPackager.LocalizationResources.ExceptionMessages", typeof(ExceptionMessages).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file was not found..
        /// </summary>
        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The data variation files {0} are missing..
        /// </summary>
        internal static string MissingDataVariations {
            get {
                return ResourceManager.GetString("MissingDataVariations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The test cases {0} are missing..
        /// </summary>
        internal static string MissingTestCases {
            get {
                return ResourceManager.GetString("MissingTestCases", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project could not be published: {0}.
        /// </summary>
        internal static string PublishError {
            get {
                return ResourceManager.GetString("PublishError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No setup id was found for {0}..
        /// </summary>
        internal static string SetupIdNotFound {
            get {
                return ResourceManager.GetString("SetupIdNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Signing the assemblies needs a certificate..
        /// </summary>
        internal static string SignAssemblies_NoCertificate {
            get {
                return ResourceManager.GetString("SignAssemblies_NoCertificate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Signing the assemblies needs a signing tool, and none was found..
        /// </summary>
        internal static string SignAssemblies_NoSignTool {
            get {
                return ResourceManager.GetString("SignAssemblies_NoSignTool", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The assemblies could not be signed: {0}.
        /// </summary>
        internal static string UnableToSignAssemblies {
            get {
                return ResourceManager.GetString("UnableToSignAssemblies", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The package {0} could not be signed..
        /// </summary>
        internal static string UnableToSignPackage {
            get {
                return ResourceManager.GetString("UnableToSignPackage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The compiler could not be stopped: {0}.
        /// </summary>
        internal static string UnableToStopCompiler {
            get {
                return ResourceManager.GetString("UnableToStopCompiler", resourceCulture);
            }
        }
    }
}
