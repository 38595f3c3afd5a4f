// Stand-in for the workflow runtime's expression compiler (System.Activities.XamlIntegration):
// writes a class that holds each C# or VB expression of a workflow as a method over the
// variables and arguments in its scope, and compiles it to report the expressions' errors.
using System.Activities.Expressions;
using System.Collections.ObjectModel;
using System.Reflection;
using Microsoft.CodeAnalysis;

namespace System.Activities.XamlIntegration
{
    public class TextExpressionCompilerSettings
    {
        public Activity Activity { get; set; }

        public string ActivityName { get; set; }

        public string ActivityNamespace { get; set; }

        public bool AlwaysGenerateSource { get; set; }

        public bool ForImplementation { get; set; }

        public bool GenerateAsPartialClass { get; set; }

        public string Language { get; set; }

        public Action<string> LogSourceGenerationMessage { get; set; }

        public string RootNamespace { get; set; }
    }

    public class TextExpressionCompilerError : IComparable<TextExpressionCompilerError>
    {
        internal TextExpressionCompilerError()
        {
        }

        public bool IsWarning { get; internal set; }

        public string Message { get; internal set; }

        public string Number { get; internal set; }

        public int SourceLineNumber { get; internal set; }

        /// <summary>The expression activity the error is in (none for an error outside every expression).</summary>
        internal Activity Expression { get; set; }

        public int CompareTo(TextExpressionCompilerError other) => other == null ? 1 : SourceLineNumber.CompareTo(other.SourceLineNumber);

        public override string ToString() => $"{Number}: {Message} (line {SourceLineNumber})";
    }

    public class TextExpressionCompilerResults
    {
        internal TextExpressionCompilerResults()
        {
        }

        public Type ResultType { get; internal set; }

        public bool HasErrors => CompilerMessages.Any(m => !m.IsWarning);

        public bool HasSourceInfo { get; internal set; }

        public ReadOnlyCollection<TextExpressionCompilerError> CompilerMessages { get; internal set; } =
            new ReadOnlyCollection<TextExpressionCompilerError>(new List<TextExpressionCompilerError>());
    }

    public class TextExpressionCompiler
    {
        private readonly TextExpressionCompilerSettings _settings;

        public TextExpressionCompiler(TextExpressionCompilerSettings settings)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        private bool IsVisualBasic => _settings.Language is "VB" or "VisualBasic" or "vb";

        /// <summary>Writes the expressions' class; false when the workflow has no expressions and source is not forced.</summary>
        public bool GenerateSource(TextWriter textWriter)
        {
            var expressions = CollectExpressions();
            if (expressions.Count == 0 && !_settings.AlwaysGenerateSource)
            {
                return false;
            }
            // The real compiler writes a class that implements ICompiledExpressionRoot, with
            // data-context classes for the variables in scope. This stub writes only one static
            // method per expression. Each method takes as parameters just the in-scope names that
            // the expression's text mentions.
            textWriter.Write(IsVisualBasic ? WriteVisualBasic(expressions) : WriteCSharp(expressions));
            return true;
        }

        public TextExpressionCompilerResults Compile()
        {
            var expressions = CollectExpressions();
            var source = IsVisualBasic ? WriteVisualBasic(expressions) : WriteCSharp(expressions);
            // The loaded assemblies whose files are still there (not those of a temporary folder since removed).
            var references = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !string.IsNullOrEmpty(a.Location) && File.Exists(a.Location))
                .Select(a => MetadataReference.CreateFromFile(a.Location));
            Compilation compilation = IsVisualBasic
                ? Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create(
                    "Expressions", new[] { Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(source) }, references,
                    new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary))
                : Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create(
                    "Expressions", new[] { Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(source) }, references,
                    new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            var messages = compilation.GetDiagnostics()
                .Where(d => d.Severity >= DiagnosticSeverity.Warning)
                .Select(d => new TextExpressionCompilerError
                {
                    IsWarning = d.Severity == DiagnosticSeverity.Warning,
                    Message = d.GetMessage(),
                    Number = d.Id,
                    SourceLineNumber = d.Location.GetLineSpan().StartLinePosition.Line + 1,
                    Expression = ExpressionAt(d.Location.GetMappedLineSpan(), expressions),
                })
                .ToList();
            // This stub only collects the compiler's diagnostics and never sets ResultType, so it
            // is always null here. In the real compiler, a successful compile yields the generated
            // expression type there.
            return new TextExpressionCompilerResults
            {
                CompilerMessages = new ReadOnlyCollection<TextExpressionCompilerError>(messages),
                HasSourceInfo = true,
            };
        }

        /// <summary>Each expression's code is mapped to the file "Expression{index}".</summary>
        private static Activity ExpressionAt(FileLinePositionSpan span, List<ScopedExpression> expressions) =>
            span.HasMappedPath && span.Path.StartsWith("Expression", StringComparison.Ordinal) &&
            int.TryParse(span.Path.Substring("Expression".Length), out var index) && index < expressions.Count
                ? expressions[index].Expression as Activity
                : null;

        private sealed class ScopedExpression
        {
            public ITextExpression Expression;
            public Type ResultType;
            public bool IsReference;
            public List<(string Name, Type Type)> Scope;
        }

        /// <summary>Each text expression of the tree with the variables and workflow arguments it can see.</summary>
        private List<ScopedExpression> CollectExpressions()
        {
            var found = new List<ScopedExpression>();
            var root = _settings.Activity;
            if (root == null)
            {
                return found;
            }
            var arguments = root is DynamicActivity dynamicActivity
                ? dynamicActivity.Properties.Where(p => p.Type != null && typeof(Argument).IsAssignableFrom(p.Type) && p.Type.IsGenericType)
                    .Select(p => (p.Name, p.Type.GetGenericArguments()[0])).ToList()
                : new List<(string, Type)>();
            Visit(root, arguments, found, new HashSet<Activity>());
            return found;
        }

        private static void Visit(Activity activity, List<(string Name, Type Type)> scope, List<ScopedExpression> found, HashSet<Activity> seen)
        {
            if (!seen.Add(activity))
            {
                return;
            }
            if (activity is ITextExpression expression && activity is ActivityWithResult withResult)
            {
                var text = expression.ExpressionText ?? string.Empty;
                var resultType = withResult.ResultType;
                var isReference = resultType.IsGenericType && resultType.GetGenericTypeDefinition() == typeof(Location<>);
                found.Add(new ScopedExpression
                {
                    Expression = expression,
                    ResultType = isReference ? resultType.GetGenericArguments()[0] : resultType,
                    IsReference = isReference,
                    Scope = scope.Where(s => System.Text.RegularExpressions.Regex.IsMatch(text, $@"(?<![\w.]){System.Text.RegularExpressions.Regex.Escape(s.Name)}(?!\w)")).ToList(),
                });
            }
            var inner = Declare(scope, activity.RuntimeVariables);
            var handlers = DelegatesOf(activity).Where(d => d.Handler != null)
                .GroupBy(d => d.Handler).ToDictionary(g => g.Key, g => g.First());
            // A state's entry, exit and transitions also see the state's variables.
            var stateVariables = new Dictionary<Activity, IList<Variable>>();
            foreach (var state in (activity as Statements.StateMachine)?.GetStates() ?? Enumerable.Empty<Statements.State>())
            {
                foreach (var stateActivity in state.GetActivities().Where(a => a != null))
                {
                    stateVariables.TryAdd(stateActivity, state.Variables);
                }
            }
            foreach (var child in WorkflowInspectionServices.GetActivities(activity))
            {
                var childScope = stateVariables.TryGetValue(child, out var variables) ? Declare(inner, variables) : inner;
                if (handlers.TryGetValue(child, out var owner))
                {
                    var arguments = owner.DelegateArguments.Where(a => !string.IsNullOrEmpty(a.Name)).ToList();
                    childScope = inner.Where(s => arguments.All(a => a.Name != s.Name)).Concat(arguments.Select(a => (a.Name, a.Type))).ToList();
                }
                Visit(child, childScope, found, seen);
            }
        }

        /// <summary>The scope with the variables declared in it (hiding those of the same name around it).</summary>
        private static List<(string Name, Type Type)> Declare(List<(string Name, Type Type)> scope, IList<Variable> variables) =>
            variables.Count == 0
                ? scope
                : scope.Where(s => variables.All(v => v.Name != s.Name))
                    .Concat(variables.Where(v => !string.IsNullOrEmpty(v.Name)).Select(v => (v.Name, v.Type))).ToList();

        /// <summary>The delegates an activity holds, directly or in the items of its collections (a TryCatch's catches).</summary>
        private static IEnumerable<ActivityDelegate> DelegatesOf(object owner, bool nested = false)
        {
            foreach (var property in owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                var value = property.GetValue(owner);
                if (value is ActivityDelegate activityDelegate)
                {
                    yield return activityDelegate;
                }
                else if (!nested && value is System.Collections.IEnumerable items && value is not string)
                {
                    foreach (var item in items)
                    {
                        if (item is ActivityDelegate itemDelegate)
                        {
                            yield return itemDelegate;
                        }
                        else if (item != null && item is not Activity && item is not Variable && item is not Argument)
                        {
                            foreach (var inner in DelegatesOf(item, true))
                            {
                                yield return inner;
                            }
                        }
                    }
                }
            }
        }

        private IEnumerable<string> Namespaces()
        {
            var root = _settings.Activity;
            var namespaces = root == null ? new List<string>() : TextExpression.GetNamespacesForImplementation(root).ToList();
            return namespaces.Count > 0 ? namespaces : TextExpression.DefaultNamespaces;
        }

        private static string TypeName(Type type, bool visualBasic)
        {
            if (type.IsArray)
            {
                return TypeName(type.GetElementType(), visualBasic) + (visualBasic ? "()" : "[]");
            }
            var name = "global." + (type.Namespace == null ? string.Empty : type.Namespace + ".") + type.Name.Split('`')[0];
            name = visualBasic ? "Global" + name.Substring(6) : "global::" + name.Substring(7);
            if (!type.IsGenericType)
            {
                return name;
            }
            var arguments = string.Join(", ", type.GetGenericArguments().Select(a => TypeName(a, visualBasic)));
            return visualBasic ? $"{name}(Of {arguments})" : $"{name}<{arguments}>";
        }

        private string WriteCSharp(List<ScopedExpression> expressions)
        {
            var code = new StringWriter();
            foreach (var ns in Namespaces())
            {
                code.WriteLine($"using {ns};");
            }
            var hasNamespace = !string.IsNullOrEmpty(_settings.ActivityNamespace);
            if (hasNamespace)
            {
                code.WriteLine($"namespace {_settings.ActivityNamespace} {{");
            }
            code.WriteLine($"public {(_settings.GenerateAsPartialClass ? "partial " : string.Empty)}class {_settings.ActivityName ?? "Expressions"} {{");
            for (var i = 0; i < expressions.Count; i++)
            {
                var e = expressions[i];
                var parameters = string.Join(", ", e.Scope.Select(s => $"{(e.IsReference ? "ref " : string.Empty)}{TypeName(s.Type, false)} @{s.Name}"));
                var type = TypeName(e.ResultType, false);
                code.WriteLine(e.IsReference
                    ? $"public static void __Expr{i}Set({parameters}{(parameters.Length > 0 ? ", " : string.Empty)}{type} __value) {{\n#line 1 \"Expression{i}\"\n{e.Expression.ExpressionText} = __value;\n#line default\n}}"
                    : $"public static {type} __Expr{i}Get({parameters}) {{\nreturn (\n#line 1 \"Expression{i}\"\n{e.Expression.ExpressionText}\n#line default\n);\n}}");
            }
            code.WriteLine("}");
            if (hasNamespace)
            {
                code.WriteLine("}");
            }
            return code.ToString();
        }

        private string WriteVisualBasic(List<ScopedExpression> expressions)
        {
            var code = new StringWriter();
            foreach (var ns in Namespaces())
            {
                code.WriteLine($"Imports {ns}");
            }
            var hasNamespace = !string.IsNullOrEmpty(_settings.ActivityNamespace);
            if (hasNamespace)
            {
                code.WriteLine($"Namespace {_settings.ActivityNamespace}");
            }
            code.WriteLine($"Public {(_settings.GenerateAsPartialClass ? "Partial " : string.Empty)}Class {_settings.ActivityName ?? "Expressions"}");
            for (var i = 0; i < expressions.Count; i++)
            {
                var e = expressions[i];
                var parameters = string.Join(", ", e.Scope.Select(s => $"{(e.IsReference ? "ByRef" : "ByVal")} [{s.Name}] As {TypeName(s.Type, true)}"));
                var type = TypeName(e.ResultType, true);
                code.WriteLine(e.IsReference
                    ? $"Public Shared Sub __Expr{i}Set({parameters}{(parameters.Length > 0 ? ", " : string.Empty)}ByVal __value As {type})\n#ExternalSource(\"Expression{i}\", 1)\n{e.Expression.ExpressionText} = __value\n#End ExternalSource\nEnd Sub"
                    : $"Public Shared Function __Expr{i}Get({parameters}) As {type}\n#ExternalSource(\"Expression{i}\", 1)\nReturn ({e.Expression.ExpressionText})\n#End ExternalSource\nEnd Function");
            }
            code.WriteLine("End Class");
            if (hasNamespace)
            {
                code.WriteLine("End Namespace");
            }
            return code.ToString();
        }
    }
}
