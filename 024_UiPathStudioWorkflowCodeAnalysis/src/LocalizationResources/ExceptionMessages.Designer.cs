namespace UiPath.Studio.Workflow.CodeAnalysis.LocalizationResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ExceptionMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ExceptionMessages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UiPath.Studio.Workflow.CodeAnalysis.LocalizationResources.ExceptionMessages", typeof(ExceptionMessages).Assembly);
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
        ///   Looks up a localized string similar to The expression is not valid..
        /// </summary>
        public static string ExpressionTokenizer_InvalidExpression {
            get {
                return ResourceManager.GetString("ExpressionTokenizer_InvalidExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expected a constructor of {0}, found {1}..
        /// </summary>
        public static string ExpressionTokenizer_MismatchedConstructorIdentifier {
            get {
                return ResourceManager.GetString("ExpressionTokenizer_MismatchedConstructorIdentifier", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A positional argument cannot follow named arguments..
        /// </summary>
        public static string ExpressionTokenizer_OutOfPositionNamedArguments {
            get {
                return ResourceManager.GetString("ExpressionTokenizer_OutOfPositionNamedArguments", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The constructor has too many arguments..
        /// </summary>
        public static string ExpressionTokenizer_TooManyArgumentsInConstructor {
            get {
                return ResourceManager.GetString("ExpressionTokenizer_TooManyArgumentsInConstructor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unrecognized argument {0}..
        /// </summary>
        public static string ExpressionTokenizer_UnrecognizedArgument {
            get {
                return ResourceManager.GetString("ExpressionTokenizer_UnrecognizedArgument", resourceCulture);
            }
        }
    }
}
