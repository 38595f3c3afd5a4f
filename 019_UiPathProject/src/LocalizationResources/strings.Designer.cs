namespace UiPath.Project.LocalizationResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("UiPath.Project.LocalizationResources.strings", typeof(strings).Assembly);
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
        ///   Looks up a localized string similar to Legacy.
        /// </summary>
        internal static string ProjectVersion_Legacy {
            get {
                return ResourceManager.GetString("ProjectVersion_Legacy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Semantic.
        /// </summary>
        internal static string ProjectVersion_Semantic {
            get {
                return ResourceManager.GetString("ProjectVersion_Semantic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Semantic with timestamp.
        /// </summary>
        internal static string ProjectVersion_SemanticWithTimestamp {
            get {
                return ResourceManager.GetString("ProjectVersion_SemanticWithTimestamp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        internal static string QueueItemsStatus_All {
            get {
                return ResourceManager.GetString("QueueItemsStatus_All", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Only consumed.
        /// </summary>
        internal static string QueueItemsStatus_OnlyConsumed {
            get {
                return ResourceManager.GetString("QueueItemsStatus_OnlyConsumed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Only not consumed.
        /// </summary>
        internal static string QueueItemsStatus_OnlyNotConsumed {
            get {
                return ResourceManager.GetString("QueueItemsStatus_OnlyNotConsumed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blank Process.
        /// </summary>
        internal static string WorkflowProjectFactory_Default_Description {
            get {
                return ResourceManager.GetString("WorkflowProjectFactory_Default_Description", resourceCulture);
            }
        }
    }
}
