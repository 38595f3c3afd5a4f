namespace UiPath.Studio.Workflow.CodeAnalysis.LocalizationResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UiPath.Studio.Workflow.CodeAnalysis.LocalizationResources.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to And.
        /// </summary>
        public static string ConditionBuilderAnd {
            get {
                return ResourceManager.GetString("ConditionBuilderAnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Or.
        /// </summary>
        public static string ConditionBuilderOr {
            get {
                return ResourceManager.GetString("ConditionBuilderOr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Greater than.
        /// </summary>
        public static string ConditionBuilderGreaterThan {
            get {
                return ResourceManager.GetString("ConditionBuilderGreaterThan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Greater than or equal.
        /// </summary>
        public static string ConditionBuilderGreaterThanOrEqual {
            get {
                return ResourceManager.GetString("ConditionBuilderGreaterThanOrEqual", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Less than.
        /// </summary>
        public static string ConditionBuilderLessThan {
            get {
                return ResourceManager.GetString("ConditionBuilderLessThan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Less than or equal.
        /// </summary>
        public static string ConditionBuilderLessThanOrEqual {
            get {
                return ResourceManager.GetString("ConditionBuilderLessThanOrEqual", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equals.
        /// </summary>
        public static string ConditionBuilderEquals {
            get {
                return ResourceManager.GetString("ConditionBuilderEquals", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not equals.
        /// </summary>
        public static string ConditionBuilderNotEquals {
            get {
                return ResourceManager.GetString("ConditionBuilderNotEquals", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is empty.
        /// </summary>
        public static string ConditionBuilderIsEmpty {
            get {
                return ResourceManager.GetString("ConditionBuilderIsEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is not empty.
        /// </summary>
        public static string ConditionBuilderIsNotEmpty {
            get {
                return ResourceManager.GetString("ConditionBuilderIsNotEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is true.
        /// </summary>
        public static string ConditionBuilderIsTrue {
            get {
                return ResourceManager.GetString("ConditionBuilderIsTrue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is false.
        /// </summary>
        public static string ConditionBuilderIsFalse {
            get {
                return ResourceManager.GetString("ConditionBuilderIsFalse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Starts with.
        /// </summary>
        public static string ConditionBuilderStartsWith {
            get {
                return ResourceManager.GetString("ConditionBuilderStartsWith", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ends with.
        /// </summary>
        public static string ConditionBuilderEndsWith {
            get {
                return ResourceManager.GetString("ConditionBuilderEndsWith", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contains.
        /// </summary>
        public static string ConditionBuilderContains {
            get {
                return ResourceManager.GetString("ConditionBuilderContains", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is numeric.
        /// </summary>
        public static string ConditionBuilderIsNumeric {
            get {
                return ResourceManager.GetString("ConditionBuilderIsNumeric", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is not numeric.
        /// </summary>
        public static string ConditionBuilderIsNotNumeric {
            get {
                return ResourceManager.GetString("ConditionBuilderIsNotNumeric", resourceCulture);
            }
        }
    }
}
