namespace UiPath.Project.LocalizationResources {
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
                    resourceMan = new global::System.Resources.ResourceManager("UiPath.Project.LocalizationResources.ExceptionMessages", typeof(ExceptionMessages).Assembly);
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
        ///   Looks up a localized string similar to Unable to determine the version of the project file..
        /// </summary>
        internal static string ErrDetermineVersion {
            get {
                return ResourceManager.GetString("ErrDetermineVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project file content is not valid..
        /// </summary>
        internal static string InvalidFileContent {
            get {
                return ResourceManager.GetString("InvalidFileContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project version cannot be null..
        /// </summary>
        internal static string NullProjectVersion {
            get {
                return ResourceManager.GetString("NullProjectVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A project file already exists in this folder..
        /// </summary>
        internal static string ProjectFileAlreadyExists {
            get {
                return ResourceManager.GetString("ProjectFileAlreadyExists", resourceCulture);
            }
        }
    }
}
