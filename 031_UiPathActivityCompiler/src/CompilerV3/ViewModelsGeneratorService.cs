/*
 * Generates design view-model source for public workflow units that carry activity metadata, and
 * does nothing when HasViewModelsSupport is false. In parallel, each unit gets a
 * ViewModelCodeGenerator that writes a "<ClassName>ViewModel" class deriving from
 * DesignPropertiesViewModel into the unit's resolved namespace. The source is stored on the unit.
 * When it is non-null, the activity metadata's ViewModelType is set to the full name of that class
 * so the two stay linked. The ActivityBuilder from code generation must already be on the unit,
 * because the usings are derived from it.
 */
using System.Activities;
using System.CodeDom.Compiler;
using System.Linq.Expressions;
using CodeDomUtils = ActivitiesCompiler.Utils;
using CompilationUtils = UiPath.WorkflowProcessor.Common.Utils.AssemblyNamingUtils;
using UiPath.Packaging.E2ETracing;
using UiPath.ActivityCompiler.Utils;

namespace UiPath.ActivityCompiler.CompilerV3;

internal class ViewModelsGeneratorService : GeneratorService, IViewModelsGeneratorService
{
    /// <summary>
    /// Example: class "Main" gives "MainViewModel".
    /// </summary>
    private static readonly string ViewModelClassNameFormat = "{0}ViewModel";

    /// <summary>
    /// Generic design-argument type names written into the generated members. Which one is used
    /// depends on each argument's direction.
    /// </summary>
    private static readonly string DesignInArgument = "DesignInArgument";
    private static readonly string DesignOutArgument = "DesignOutArgument";
    private static readonly string DesignInOutArgument = "DesignInOutArgument";

    public ViewModelsGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
    {
    }

    public void GenerateViewModels(ref ProjectCompilationUnit projectCompilationUnit)
    {
        using var activity = E2ETracing.Tracer.TraceActivity();
        if (!HasViewModelsSupport)
            return;

        // Private units and units without ActivityInformationMetadata are skipped entirely, so
        // their ViewModel stays unset.
        Parallel.ForEach(projectCompilationUnit.CompilationUnits
                .Where(f => f.IsPublic && f.ActivityInformationMetadata != null),
            fileCompilationUnit =>
            {
                string namespaceName = fileCompilationUnit.ResolvedNamespaceName;
                string className = string.Format(ViewModelClassNameFormat, fileCompilationUnit.ClassName);

                var viewModel = new ViewModelCodeGenerator(namespaceName, className, fileCompilationUnit).GetCode();
                fileCompilationUnit.ViewModel = viewModel;

                // GetCode returns null when no argument qualifies. ViewModelType is then left as
                // it was.
                if (fileCompilationUnit.ViewModel != null)
                    fileCompilationUnit.ActivityInformationMetadata.Activity.ViewModelType = namespaceName + "." + className;
            });
    }

    /// <summary>
    /// Emits the view-model source for one unit into its own IndentedTextWriter and StringBuilder
    /// pair. GetCode appends to that builder, so an instance serves a single GetCode call.
    /// </summary>
    private sealed class ViewModelCodeGenerator
    {
        private readonly string _viewModelNamespaceName;
        private readonly string _viewModelClassName;

        private readonly string _activityNamespaceName;
        private readonly string _activityClassName;

        /// <summary>
        /// The activity's property metadata. It drives every emitted member and Initialize method,
        /// and null means no view model is generated.
        /// </summary>
        private readonly IReadOnlyCollection<PropertyInformationMetadata> _arguments;
        private readonly System.Activities.ActivityBuilder _builder;
        private readonly IndentedTextWriter _codeWriter;
        private readonly System.Text.StringBuilder _stringBuilder;

        /// <summary>
        /// Namespaces always emitted. They are merged into a HashSet with those the builder needs,
        /// so a namespace appearing in both is written once.
        /// </summary>
        private static readonly HashSet<string> DefaultUsings = new()
        {
            "System",
            "System.Activities.DesignViewModels",
            "System.Collections.Generic",
            "System.Runtime.CompilerServices",
            "System.Threading.Tasks"
        };

        /// <summary>
        /// In the caller shown, the view-model namespace and the activity namespace are both the
        /// unit's ResolvedNamespaceName, so the view model sits beside its activity.
        /// </summary>
        public ViewModelCodeGenerator(string namespaceName, string className, IFileCompilationUnit fileCompilationUnit)
        {
            _viewModelNamespaceName = namespaceName;
            _viewModelClassName = className;

            _activityNamespaceName = fileCompilationUnit.ResolvedNamespaceName;
            _activityClassName = fileCompilationUnit.ClassName;

            _arguments = fileCompilationUnit.ActivityInformationMetadata.Properties;
            _builder = fileCompilationUnit.ActivityBuilder;

            (_codeWriter, _stringBuilder) = ActivitiesCompiler.Utils.CodeWriter();
        }

        /// <summary>
        /// Write order: namespace line, usings, class header, then an indented body of dummy
        /// properties, constructor, one member per argument, InitializeModelAsync and the
        /// per-argument Initialize methods. The final brace closes the class.
        /// </summary>
        public string GetCode()
        {
            if (!ShouldGenerateViewModel())
                return null;

            FileScopedNamespace();
            Usings();
            ClassDeclaration();

            _codeWriter.Indent++;

            BackwardCompatibility();

            ConstructorWithParams();
            Members();

            InitializeModelAsyncMethod();
            InitializeMethods();

            ActivitiesCompiler.Utils.CloseBrace(_codeWriter);

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Emits two protected properties typed as System.Activities.ArgumentDirection and as the
        /// activity class, so the generated class refers to both types.
        /// </summary>
        private void BackwardCompatibility()
        {
            WriteLine("protected System.Activities.ArgumentDirection ArgumentDirectionDummy { get; set; }");
            WriteLine($"protected {_activityNamespaceName}.{_activityClassName} NewActivityDummy {{ get; set; }}");
        }

        /// <summary>
        /// True only when at least one argument has a widget type, a direction other than Out and
        /// at least one data-source item. For example, one In argument with a widget but no items
        /// gives false and no view model. Once it is true, members are emitted for every argument,
        /// Out ones included.
        /// </summary>
        private bool ShouldGenerateViewModel()
        {
            if (_arguments == null)
                return false;

            // the default dropdown is generated only if the argument has configured entries
            if (!_arguments.Any(a => a.Property.Widget?.Type != null && a.Direction != ArgumentDirection.Out &&
                                     a.DataSourceItems?.Any() == true))
                return false;

            return true;
        }

        private void FileScopedNamespace()
        {
            WriteLine("namespace " + _viewModelNamespaceName + ";");
        }

        private void Usings()
        {
            // Namespaces needed by the builder's implementation expressions are combined with the
            // defaults. HashSet enumeration order is not defined, so the order of the using lines
            // may vary.
            var usings = new HashSet<string>(System.Activities.Expressions.TextExpression.GetNamespacesForImplementation(_builder));
            usings.UnionWith(DefaultUsings);

            foreach (string nameSpace in usings)
                WriteLine("using " + nameSpace + ";");
        }

        private void ClassDeclaration()
        {
            WriteLine("public class " + _viewModelClassName + " : DesignPropertiesViewModel {");
        }

        private void ConstructorWithParams()
        {
            WriteLine("public " + _viewModelClassName + "(IDesignServices services) : base(services) {}");
        }

        /// <summary>
        /// Example: an In argument "Count" produces "public DesignInArgument&lt;T&gt; Count { get;
        /// set; } = new DesignInArgument&lt;T&gt; { Name = "Count" };", where T is the argument
        /// type's full friendly name.
        /// </summary>
        private void Members()
        {
            foreach (var argument in _arguments)
            {
                string type = CodeDomUtils.GetFullFriendlyName(argument.Type);
                string name = argument.Name;
                string designArgumentIdentifier = GetDesignArgumentIdentifier(argument);

                WriteLine($"public {designArgumentIdentifier}<{type}> {name} {{ get; set; }} = new {designArgumentIdentifier}<{type}> {{ Name = \"{name}\" }};");
            }
        }

        /// <summary>
        /// A direction other than In, Out or InOut throws ArgumentOutOfRangeException. Inside
        /// Parallel.ForEach this surfaces as an AggregateException and stops generation.
        /// </summary>
        private static string GetDesignArgumentIdentifier(PropertyInformationMetadata argument)
        {
            return argument.Direction switch
            {
                ArgumentDirection.In => DesignInArgument,
                ArgumentDirection.Out => DesignOutArgument,
                ArgumentDirection.InOut => DesignInOutArgument,
                _ => throw new ArgumentOutOfRangeException(nameof(argument))
            };
        }

        private void InitializeModelAsyncMethod()
        {
            WriteLine("protected override ValueTask InitializeModelAsync()");
            ActivitiesCompiler.Utils.OpenBrace(_codeWriter);

            // One call per argument, in the same order and with the same names as the methods
            // emitted by InitializeMethods. The base initialization is returned last.
            foreach (var argument in _arguments)
            {
                string methodName = GenerateInitializeArgumentMethodName(argument);
                WriteLine(methodName + "();");
            }

            WriteLine("return base.InitializeModelAsync();");
            ActivitiesCompiler.Utils.CloseBrace(_codeWriter);
        }

        private void InitializeMethods()
        {
            foreach (var argument in _arguments)
            {
                string methodName = GenerateInitializeArgumentMethodName(argument);

                WriteLine("private void " + methodName + "()");
                ActivitiesCompiler.Utils.OpenBrace(_codeWriter);

                // DisplayNameKey is written between quotes as it stands. When it is null, the
                // argument name is used instead.
                WriteLine(argument.Name + ".DisplayName = \"" + (argument.Property.DisplayNameKey ?? argument.Name) + "\";");
                WriteLine(argument.Name + ".IsVisible = true;");
                // bool.ToString gives "True" or "False", so it is lower-cased to form a valid C#
                // literal.
                WriteLine(argument.Name + ".IsRequired = " + argument.Property.IsRequired.ToString().ToLower() + ";");
                WriteLine(argument.Name + ".IsPrincipal = " + argument.Property.IsPrincipal.ToString().ToLower() + ";");
                WriteLine(argument.Name + ".SupportsDynamicDataSourceQuery = " + false.ToString().ToLower() + ";");

                // Tooltip, placeholder and category lines are emitted only when their keys are
                // non-empty.
                if (!string.IsNullOrEmpty(argument.Property.TooltipKey))
                    WriteLine(argument.Name + ".Tooltip = \"" + argument.Property.TooltipKey + "\";");

                if (!string.IsNullOrEmpty(argument.Property.PlaceholderKey))
                    WriteLine(argument.Name + ".Placeholder = \"" + argument.Property.PlaceholderKey + "\";");

                var category = argument.Property.Category;
                if (!string.IsNullOrEmpty(category?.DisplayNameKey))
                    WriteLine(argument.Name + ".Category = \"" + category.DisplayNameKey + "\";");

                SetWidget(argument);

                SetDataSource(argument);

                ActivitiesCompiler.Utils.CloseBrace(_codeWriter);
            }
        }

        /// <summary>
        /// A DefaultWidget is always assigned. Its Type is set only when the metadata has a
        /// non-empty widget type.
        /// </summary>
        private void SetWidget(PropertyInformationMetadata argument)
        {
            var widget = argument.Property.Widget;
            WriteLine(argument.Name + ".Widget = new DefaultWidget();");

            if (widget == null || string.IsNullOrEmpty(widget.Type))
                return;

            WriteLine(argument.Name + ".Widget.Type = \"" + widget.Type + "\";");
        }

        /// <summary>
        /// Builds a list literal for the dropdown. For an int argument with items "1" and "2" it
        /// writes list.Add(1); list.Add(2);. For a string argument, the item "\"a\"" is trimmed of
        /// quotes and written as list.Add("a"). Id and label both come from t.ToString().
        /// </summary>
        private void SetDataSource(PropertyInformationMetadata argument)
        {
            if (argument.DataSourceItems == null || !argument.DataSourceItems.Any())
                return;

            // The fixed local name cannot clash, because each Initialize method declares its own
            // scope.
            string listName = "list";
            string typeFriendlyName = CodeDomUtils.GetFullFriendlyName(argument.Type);

            WriteLine($"var {listName} = new List<{typeFriendlyName}>();");

            // Empty and null items are skipped. Non-string items are inserted as raw code, so they
            // must already be valid C# literals of the argument type.
            foreach (string item in argument.DataSourceItems.Where(i => !string.IsNullOrEmpty(i)) ?? Array.Empty<string>())
            {
                string literalValue = item?.Trim('\"');
                WriteLine(argument.Type == typeof(string) ? $"list.Add(\"{literalValue}\");" : $"list.Add({literalValue});");
            }

            WriteLine($"{argument.Name}.DataSource = DataSourceBuilder<{typeFriendlyName}>.WithId(({typeFriendlyName} t) => t.ToString()).WithLabel(({typeFriendlyName} t) => t.ToString()).WithData({listName}).Build();");
        }

        /// <summary>
        /// Example: argument "Count" gives "InitializeCount". Both the method declaration and its
        /// call use this helper, so the names always match.
        /// </summary>
        private static string GenerateInitializeArgumentMethodName(PropertyInformationMetadata argument)
        {
            return "Initialize" + argument.Name;
        }

        /// <summary>
        /// Every emitted line goes through the IndentedTextWriter and picks up its current Indent
        /// level.
        /// </summary>
        private void WriteLine(string code = null) => _codeWriter.WriteLine(code);
    }
}
