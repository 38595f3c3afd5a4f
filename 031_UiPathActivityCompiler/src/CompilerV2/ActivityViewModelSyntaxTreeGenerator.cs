/*
 * Builds an optional C# view-model syntax tree for a generated activity by filling placeholder
 * tokens in the embedded ActivityViewModel.txt template with generated code fragments, then
 * parsing the text. GenerateSyntaxTree decides whether a view model is needed at all, and
 * ProcessViewModelText substitutes each token with the output of one Create* helper. Without
 * bindings, the connection-related fragments are empty strings. Order-index statements are built
 * in two passes that share a list of already numbered names: names in metadata argument order come
 * first, and the activity builder's remaining properties continue the numbering.
 */
using System.Activities;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.ActivityCompiler.Utils;
using UiPath.Shared;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;
using static UiPath.ActivityCompiler.CompilerV2.ObjectFactoryCache;

namespace UiPath.ActivityCompiler.CompilerV2
{
    internal sealed class ActivityViewModelSyntaxTreeGenerator
    {
        /// <summary>
        /// Placeholder tokens found in the embedded templates; each is swapped for a generated code
        /// fragment.
        /// </summary>
        private const string Usings = "@usings";

        private const string ExternAliases = "@externAliases";

        private const string LibraryName = "@libraryName";

        private const string CreateOrderIndex = "@orderIndex";

        private const string ConnectionBindingsCode = "@connectionBindingsCode";

        private const string ConnectionBindingsInitAsync = "@connectionBindingsInitAsync";

        private const string DataSourceProperties = "@dataSourceProperties";

        private const string DesignProperties = "@designProperties";

        private const string CreateConnectionsMapMethod = "@CreateConnectionsMap";

        private const string CreateConnectionPropertiesMapMethod = "@CreateConnectionPropertiesMap";

        private const string InitializePropertiesMetadataDictionaryMethod = "@InitializePropertiesMetadataDictionary";

        private const string ActivityName = "@ActivityName";

        /// <summary>
        /// Source of the Arguments property; the order-index pass reads request.Metadata.Arguments
        /// instead.
        /// </summary>
        private readonly ActivityInformationMetadata _metadata;

        /// <summary>
        /// Never null after construction, so later Any and foreach calls need no null check.
        /// </summary>
        private readonly IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> _bindings;

        /// <summary>
        /// May be null; GenerateSyntaxTree returns early in that case, so the helpers below can use
        /// it directly.
        /// </summary>
        private IReadOnlyCollection<PropertyInformationMetadata> Arguments => _metadata.Properties;

        public ActivityViewModelSyntaxTreeGenerator(ActivityInformationMetadata metadata, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            _metadata = metadata;
            _bindings = bindings ?? Enumerable.Empty<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding>();
        }

        /// <summary>
        /// Returns null in three cases: the activity is not browsable, there are no properties, or
        /// nothing calls for a view model.
        /// </summary>
        public SyntaxTree? GenerateSyntaxTree(GenerateLibraryRequest libraryRequest, GenerateActivityRequest request, IEnumerable<ExternAliasDirectiveSyntax> externAliases, NamespaceDeclarationSyntax namespaceDeclaration)
        {
            if (!request.BrowsableAttribute)
            {
                return null;
            }

            if (Arguments == null)
            {
                return null;
            }

            // A property counts only if it has a widget type, is not Out and has at least one
            // data-source item. For example, an In property with items {"A"} qualifies, but an Out
            // property with the same items does not. Any binding forces generation on its own.
            var toGenerateViewModel = Arguments.Any(a => a.Property.Widget?.Type != null && a.Direction != ArgumentDirection.Out && a.DataSourceItems?.Any() == true) || _bindings.Any();
            if (!toGenerateViewModel)
            {
                return null;
            }

            _ = request.ViewModelClassName;
            // The using directives come from the namespace declaration that is passed in, so the
            // view model sees the same imports as the activity code.
            string viewModelText = ProcessViewModelText(AssemblyUtils.GetEmbeddedResourceAsString(Assembly.GetExecutingAssembly(), "ActivityViewModel.txt"), libraryRequest, request, Arguments, _bindings, externAliases, namespaceDeclaration.Usings);
            CSharpParseOptions? cSharpParseOptions = null;
            string text = "";
            Encoding? encoding = null;
            CancellationToken value = default(CancellationToken);
            // Parsed with default options, an empty path and no encoding.
            return CSharpSyntaxTree.ParseText(viewModelText, cSharpParseOptions, text, encoding, value);
        }

        private string ProcessViewModelText(string viewModelString, GenerateLibraryRequest libraryRequest, GenerateActivityRequest request, IReadOnlyCollection<PropertyInformationMetadata> arguments, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings, IEnumerable<ExternAliasDirectiveSyntax> externAliases, SyntaxList<UsingDirectiveSyntax> namespaces)
        {
            // Each Replace works on the result of the previous one, so a fragment that itself
            // contained a later token such as @designProperties would also be rewritten.
            // @libraryName receives the class namespace, not the library name.
            return viewModelString.Replace("@usings", CreateUsings(libraryRequest.RootNamespace, namespaces, bindings)).Replace("@externAliases", CreateExternAliases(externAliases)).Replace("@orderIndex", CreateOrderIndexMethod(request, bindings)).Replace("@libraryName", request.ClassNamespace).Replace("@ActivityName", request.ClassName).Replace("@dataSourceProperties", CreateDataSourceForProperties(arguments))
                .Replace("@designProperties", CreateDesignProperties(request, bindings))
                .Replace("@connectionBindingsCode", CreateConnectionBindingsCode(request, bindings))
                .Replace("@connectionBindingsInitAsync", ConnectionBindingsInitAsyncMethod(bindings));
        }

        /// <summary>
        /// Emits the initialization calls in a fixed order: the metadata dictionary first, then the
        /// connections map, then the connection-properties map. The final call's task is discarded
        /// with `_ =`, so it is not awaited.
        /// </summary>
        private static string ConnectionBindingsInitAsyncMethod(IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (!bindings.Any())
            {
                return stringBuilder.ToString();
            }

            return stringBuilder.AppendLine("InitializePropertiesMetadataDictionary();")
                                .AppendLine("CreateConnectionsMap();")
                                .AppendLine("CreateConnectionPropertiesMap();")
                                .AppendLine("_ = InitializeConnectionProperties();")
                                .ToString();
        }

        /// <summary>
        /// Loads the second template only when there are bindings and fills its three method
        /// placeholders before the result is placed into the main template.
        /// </summary>
        private static string CreateConnectionBindingsCode(GenerateActivityRequest request, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (!bindings.Any())
            {
                return stringBuilder.ToString();
            }

            stringBuilder.Append(AssemblyUtils.GetEmbeddedResourceAsString(Assembly.GetExecutingAssembly(), "ConnectionViewModelCode.txt"));
            return stringBuilder.Replace("@CreateConnectionsMap", CreateConnectionsMap(request, bindings)).Replace("@CreateConnectionPropertiesMap", CreateConnectionPropertiesMap(bindings)).Replace("@InitializePropertiesMetadataDictionary", InitializePropertiesMetadataDictionary(request, bindings))
                .ToString();
        }

        /// <summary>
        /// The metadata pass runs first; its list of numbered names tells the activity-builder pass
        /// where to resume and what to skip.
        /// </summary>
        private string CreateOrderIndexMethod(GenerateActivityRequest request, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> flattenedBindings = Flatten(bindings);
            StringBuilder stringBuilder = new StringBuilder();

            ProcessOrderIndexFromMetadata(stringBuilder, request, flattenedBindings, out var resolvedBindings);

            ProcessOrderIndexFromActivityBuilder(stringBuilder, request, flattenedBindings, resolvedBindings);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Numbering resumes at the count of names the metadata pass indexed. For example, if that
        /// pass gave A 0 and B 1, and the builder has properties B and C, then B is skipped and C
        /// gets 2.
        /// </summary>
        private void ProcessOrderIndexFromActivityBuilder(StringBuilder builder, GenerateActivityRequest request, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings, IList<string> resolvedBindings)
        {
            var propertyIndex = resolvedBindings.Count;

            void addIndex(string? generatedName)
            {
                // Skips null names and names already numbered by the metadata pass. Names indexed
                // here are not added to resolvedBindings.
                if (generatedName == null || resolvedBindings.Contains(generatedName))
                {
                    return;
                }

                builder.AppendLine($"{generatedName}.OrderIndex = {propertyIndex};");
                propertyIndex++;
            }

            foreach (var property in request.ActivityBuilder.Properties)
            {
                // Only builder properties that match a binding's generated name or a metadata
                // property name receive an index.
                if (bindings.Any(b => b.GeneratedName == property.Name) || Arguments.Any(a => a.Name == property.Name))
                {
                    addIndex(property.Name);

                    // For a connection binding, its sub-bindings and their bound values are
                    // numbered right after it. Because the list is flattened, the match may also
                    // be a sub-binding.
                    var prop = bindings.FirstOrDefault(b => b.GeneratedName == property.Name && b.Type == BindingType.Connection);
                    if (prop != null)
                    {
                        foreach (var subBinding in prop.SubBindings)
                        {
                            addIndex(subBinding.GeneratedName);

                            foreach (var value in subBinding.Value)
                            {
                                // The check uses the value's key, but the name that gets indexed
                                // is the value's generated name.
                                if (Arguments.Any(a => a.Name == value.Key))
                                {
                                    addIndex(value.Value?.GeneratedName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First pass, which follows request.Metadata.Arguments order. It also reports the names it
        /// indexed so the builder pass can avoid numbering them twice.
        /// </summary>
        private void ProcessOrderIndexFromMetadata(StringBuilder builder, GenerateActivityRequest request, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings, out IList<string> resolvedBindings)
        {
            // Assigned before the early return because an out parameter must be set on every path.
            resolvedBindings = new List<string>();
            if (request.Metadata.Arguments == null)
            {
                return;
            }
            var propertyIndex = 0;
            foreach (var property in request.Metadata.Arguments)
            {
                if (bindings.Any(b => b.GeneratedName == property.Name) || Arguments.Any(a => a.Name == property.Name))
                {
                    builder.AppendLine($"{property.Name}.OrderIndex = {propertyIndex};");
                    resolvedBindings.Add(property.Name);
                    propertyIndex++;

                    // For property-type bindings, values whose generated name is a metadata
                    // property follow the property directly. For example, P gets 0 and its value X
                    // gets 1, and the next argument gets 2.
                    var prop = bindings.FirstOrDefault(b => b.GeneratedName == property.Name);
                    if (prop != null && prop.Type == BindingType.Property)
                    {
                        foreach (var subBinding in prop.Value)
                        {
                            if (Arguments.Any(a => a.Name == subBinding.Value.GeneratedName))
                            {
                                builder.AppendLine($"{subBinding.Value.GeneratedName}.OrderIndex = {propertyIndex};");
                                resolvedBindings.Add(subBinding.Value.GeneratedName);
                                propertyIndex++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flattens one level, lazily: each binding is followed by its direct sub-bindings, and
        /// deeper levels are not visited. Null sub-binding lists count as empty. Because the
        /// sequence is lazy, it is re-enumerated on every Any or FirstOrDefault call.
        /// </summary>
        private static IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> Flatten(IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            foreach (var binding in bindings)
            {
                yield return binding;
                var subBindings = binding.SubBindings;
                foreach (var subBinding in subBindings ?? Enumerable.Empty<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding>())
                {
                    yield return subBinding;
                }
            }
        }

        private static string CreateExternAliases(IEnumerable<ExternAliasDirectiveSyntax> externAliases)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (ExternAliasDirectiveSyntax externAlias in externAliases)
            {
                // NormalizeWhitespace gives each directive canonical spacing, and AppendLine puts
                // each one on its own line.
                stringBuilder.AppendLine(externAlias.NormalizeWhitespace().ToFullString());
            }

            return stringBuilder.ToString();
        }

        private static string CreateUsings(string rootNamespace, SyntaxList<UsingDirectiveSyntax> namespaces, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (UsingDirectiveSyntax item in namespaces)
            {
                stringBuilder.AppendLine(item.NormalizeWhitespace().ToFullString());
            }

            // Binding code refers to types in the library root namespace and in
            // UiPath.Platform.ResourceHandling, so those usings are added only when bindings
            // exist.
            if (bindings.Any())
            {
                stringBuilder.AppendLine($"using {rootNamespace};");
                stringBuilder.AppendLine("using UiPath.Platform.ResourceHandling;");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Emits one DataSource assignment per property that has items; doubled braces in the
        /// interpolated string become literal braces. For example, Mode with items A and B yields
        /// `...WithData(new[] { "A", "B" }).Build();`.
        /// </summary>
        private static string CreateDataSourceForProperties(IReadOnlyCollection<PropertyInformationMetadata> arguments)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (PropertyInformationMetadata item in arguments.Where((PropertyInformationMetadata a) => a.DataSourceItems?.Any() == true))
            {
                stringBuilder.AppendLine($"{item.Name}.DataSource = DataSourceBuilder<string>.WithId((string t) => t.ToString()).WithLabel((string t) => t.ToString()).WithData(new[] {{ {GetDataSourceItemsString(item.DataSourceItems)} }}).Build();");
            }

            return stringBuilder.ToString();
        }

        private static string GetDataSourceItemsString(IReadOnlyCollection<string> dataSourceItems)
        {
            // FormatLiteral with quote set to true writes each item as a quoted C# string literal
            // with escapes. For example, a"b becomes "a\"b".
            return string.Join(", ", dataSourceItems.Select((string d) => SymbolDisplay.FormatLiteral(d, quote: true)));
        }

        /// <summary>
        /// For each sub-binding, records its ObjectName metadata, and for each of its values
        /// records the name of the bound property. Each entry is keyed by nameof of the generated
        /// member.
        /// </summary>
        private static string InitializePropertiesMetadataDictionary(GenerateActivityRequest request, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (var binding in bindings)
            {
                foreach (var subBinding in binding.SubBindings)
                {
                    stringBuilder.AppendLine($"_propertiesMetadata.Add(nameof({subBinding.GeneratedName}), new() {{ {{ ObjectName, \"{subBinding.Metadata["ObjectName"]}\" }} }});");

                    foreach (var value in subBinding.Value)
                    {
                        stringBuilder.AppendLine($"_propertiesMetadata.Add(nameof({value.Value.GeneratedName}), new() {{ {{ BindedPropertyName, \"{value.Value.PropertyName}\" }} }});");
                    }
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// One map entry per sub-binding, listing the generated names of its values. For example,
        /// sub-binding S with values X and Y yields `_connectionPropertiesMap.Add(nameof(S), new()
        /// { X, Y });`.
        /// </summary>
        private static string CreateConnectionPropertiesMap(IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (var subBinding in bindings.SelectMany(b => b.SubBindings))
            {
                stringBuilder.AppendLine($"_connectionPropertiesMap.Add(nameof({subBinding.GeneratedName}), new() {{ {string.Join(", ", subBinding.Value.Select(v => v.Value.GeneratedName))} }});");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// One entry per top-level binding, mapping it to the names of its direct sub-bindings.
        /// </summary>
        private static string CreateConnectionsMap(GenerateActivityRequest request, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding binding in bindings)
            {
                stringBuilder.AppendLine($"_connectionsMap.Add(nameof({binding.GeneratedName}), new(){{ {ConcatSubBindings(binding.SubBindings)} }});");
            }

            return stringBuilder.ToString();
        }

        private static string ConcatSubBindings(IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> value)
        {
            var values = new List<string>();
            foreach (var item in value)
            {
                values.Add(item.GeneratedName);
            }

            // Names are joined with commas and no spaces; an empty sub-binding list yields an
            // empty initializer.
            return string.Join(",", values) ?? "";
        }

        /// <summary>
        /// Declares one auto-property per activity-builder property, typed by
        /// GetDesignArgumentType, then one DesignProperty&lt;IResource&gt; per sub-binding.
        /// </summary>
        private static string CreateDesignProperties(GenerateActivityRequest request, IEnumerable<UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding> bindings)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (var prop in request.ActivityBuilder.Properties)
            {
                var type = GetDesignArgumentType(prop);
                stringBuilder.AppendLine($"public {type} {prop.Name} {{ get; set; }}");
            }

            foreach (var binding in bindings)
            {
                foreach (var subBinding in binding.SubBindings)
                {
                    stringBuilder.AppendLine(ToDesignPropertyString(subBinding));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Wraps workflow argument properties in design-time argument types by checking both the
        /// current value and the declared type. For example, InArgument&lt;T&gt; becomes
        /// DesignInArgument&lt;T&gt;, with T written by the CodeDom C# provider. Non-generic
        /// argument types get the non-generic wrapper, and all other types are written as they are.
        /// </summary>
        private static string GetDesignArgumentType(DynamicActivityProperty prop)
        {
            var codeDom = CodeDomProvider.CreateProvider("CSharp");
            // Deferred through a local function so that First on the generic arguments only runs
            // in branches where the type is generic.
            string getTypeOutput() => codeDom.GetTypeOutput(new CodeTypeReference(prop.Type.GetGenericArguments().First()));

            if (prop.Value is InOutArgument || typeof(InOutArgument).IsAssignableFrom(prop.Type))
            {
                return prop.Type.IsGenericType ? $"DesignInOutArgument<{getTypeOutput()}>" : "DesignInOutArgument";
            }
            else if (prop.Value is InArgument || typeof(InArgument).IsAssignableFrom(prop.Type))
            {
                return prop.Type.IsGenericType ? $"DesignInArgument<{getTypeOutput()}>" : "DesignInArgument";
            }
            else if (prop.Value is OutArgument || typeof(OutArgument).IsAssignableFrom(prop.Type))
            {
                return prop.Type.IsGenericType ? $"DesignOutArgument<{getTypeOutput()}>" : "DesignOutArgument";
            }
            else
            {
                return codeDom.GetTypeOutput(new CodeTypeReference(prop.Type));
            }
        }

        private static string ToDesignPropertyString(UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding binding)
        {
            // Every sub-binding is exposed as a resource design property under its generated name.
            return $"public DesignProperty<IResource> {binding.GeneratedName} " + "{ get; set; }";
        }
    }
}
