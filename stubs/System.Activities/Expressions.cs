// Stand-in for System.Activities.Expressions (the workflow runtime's expressions): literals,
// variable and argument references, assembly references and the TextExpression attached
// properties that hold a workflow's imported namespaces and referenced assemblies.
using System.Reflection;

namespace System.Activities.Expressions
{
    internal interface ILiteral
    {
        object Value { get; }
    }

    public sealed class Literal<T> : CodeActivity<T>, ILiteral
    {
        public Literal()
        {
        }

        public Literal(T value)
        {
            Value = value;
        }

        public T Value { get; set; }

        object ILiteral.Value => Value;

        protected override T Execute(CodeActivityContext context) => Value;

        public override string ToString() => Value == null ? "null" : Value.ToString();
    }

    public sealed class VariableValue<T> : CodeActivity<T>
    {
        public VariableValue()
        {
        }

        public VariableValue(Variable variable)
        {
            Variable = variable;
        }

        public Variable Variable { get; set; }

        protected override T Execute(CodeActivityContext context) => (T)context.GetValue(Variable);

        public override string ToString() => Variable?.Name ?? base.ToString();
    }

    public sealed class VariableReference<T> : CodeActivity<Location<T>>
    {
        public VariableReference()
        {
        }

        public VariableReference(Variable variable)
        {
            Variable = variable;
        }

        public Variable Variable { get; set; }

        /// <summary>
        /// The result holds a copy of the variable's current value. Setting it does not change the
        /// variable, unlike the runtime, which returns the variable's own location.
        /// </summary>
        protected override Location<T> Execute(CodeActivityContext context) => new Location<T> { Value = (T)context.GetValue(Variable) };

        public override string ToString() => Variable?.Name ?? base.ToString();
    }

    public sealed class ArgumentValue<T> : CodeActivity<T>
    {
        public ArgumentValue()
        {
        }

        public ArgumentValue(string argumentName)
        {
            ArgumentName = argumentName;
        }

        public string ArgumentName { get; set; }

        /// <summary>
        /// Always gives default(T). The runtime reads the value of the named argument of the
        /// enclosing activity.
        /// </summary>
        protected override T Execute(CodeActivityContext context) => default;

        public override string ToString() => ArgumentName ?? base.ToString();
    }

    public sealed class ArgumentReference<T> : CodeActivity<Location<T>>
    {
        public ArgumentReference()
        {
        }

        public ArgumentReference(string argumentName)
        {
            ArgumentName = argumentName;
        }

        public string ArgumentName { get; set; }

        /// <summary>
        /// Always gives a new empty location that is not tied to the named argument. In the
        /// runtime, writes through it reach that argument.
        /// </summary>
        protected override Location<T> Execute(CodeActivityContext context) => new Location<T>();

        public override string ToString() => ArgumentName ?? base.ToString();
    }

    public sealed class DelegateArgumentValue<T> : CodeActivity<T>
    {
        public DelegateArgumentValue()
        {
        }

        public DelegateArgumentValue(DelegateArgument delegateArgument)
        {
            DelegateArgument = delegateArgument;
        }

        public DelegateArgument DelegateArgument { get; set; }

        /// <summary>
        /// Always gives default(T), where the runtime reads the value the delegate was invoked
        /// with.
        /// </summary>
        protected override T Execute(CodeActivityContext context) => default;

        public override string ToString() => DelegateArgument?.Name ?? base.ToString();
    }

    public sealed class DelegateArgumentReference<T> : CodeActivity<Location<T>>
    {
        public DelegateArgumentReference()
        {
        }

        public DelegateArgumentReference(DelegateArgument delegateArgument)
        {
            DelegateArgument = delegateArgument;
        }

        public DelegateArgument DelegateArgument { get; set; }

        /// <summary>
        /// Always gives a new empty location that is not tied to the delegate argument, unlike the
        /// runtime's reference to it.
        /// </summary>
        protected override Location<T> Execute(CodeActivityContext context) => new Location<T>();

        public override string ToString() => DelegateArgument?.Name ?? base.ToString();
    }

    /// <summary>An expression written in a language (C# or VB), kept as its text.</summary>
    public interface ITextExpression
    {
        string ExpressionText { get; }

        string Language { get; }

        bool RequiresCompilation { get; }

        System.Linq.Expressions.Expression GetExpressionTree();
    }

    /// <summary>An assembly a workflow refers to, by name (as the file lists it) and, once loaded, the assembly.</summary>
    public class AssemblyReference
    {
        private Assembly _assembly;
        private AssemblyName _assemblyName;

        public Assembly Assembly
        {
            get => _assembly;
            set
            {
                _assembly = value;
                if (value != null && _assemblyName == null)
                {
                    _assemblyName = value.GetName();
                }
            }
        }

        public AssemblyName AssemblyName
        {
            get => _assemblyName;
            set => _assemblyName = value;
        }

        /// <summary>Finds the named assembly among those loaded, else loads it.</summary>
        public void LoadAssembly()
        {
            if (_assembly != null || _assemblyName == null)
            {
                return;
            }
            _assembly = GetAssembly(_assemblyName);
        }

        public static Assembly GetAssembly(AssemblyName assemblyName)
        {
            var loaded = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => AssemblyName.ReferenceMatchesDefinition(assemblyName, a.GetName()) &&
                                     (assemblyName.Version == null || assemblyName.Version == a.GetName().Version));
            if (loaded != null)
            {
                return loaded;
            }
            try
            {
                return Assembly.Load(assemblyName);
            }
            catch (Exception e) when (e is IOException or BadImageFormatException)
            {
                return null;
            }
        }

        public static implicit operator AssemblyReference(Assembly assembly) => new AssemblyReference { Assembly = assembly };

        public static implicit operator AssemblyReference(AssemblyName assemblyName) => new AssemblyReference { AssemblyName = assemblyName };

        public override string ToString() => _assemblyName?.Name ?? _assembly?.GetName().Name ?? string.Empty;
    }

    /// <summary>
    /// The attached properties that hold the namespaces imported by a workflow and the assemblies it
    /// refers to (TextExpression.NamespacesForImplementation / ReferencesForImplementation in the file).
    /// </summary>
    public static class TextExpression
    {
        private const string NamespacesName = "TextExpression.Namespaces";
        private const string ReferencesName = "TextExpression.References";
        private const string NamespacesForImplementationName = "TextExpression.NamespacesForImplementation";
        private const string ReferencesForImplementationName = "TextExpression.ReferencesForImplementation";

        internal static IList<string> DefaultNamespaces { get; } = new List<string>
        {
            "System", "System.Collections", "System.Collections.Generic", "System.Linq", "System.Activities",
            "System.Activities.Statements", "System.Activities.Expressions",
        }.AsReadOnly();

        internal static IList<AssemblyReference> DefaultReferences { get; } = new List<AssemblyReference>
        {
            new AssemblyReference { AssemblyName = new AssemblyName("System.Activities") },
            new AssemblyReference { AssemblyName = new AssemblyName("mscorlib") },
            new AssemblyReference { AssemblyName = new AssemblyName("System") },
            new AssemblyReference { AssemblyName = new AssemblyName("System.Core") },
        }.AsReadOnly();

        public static IList<string> GetNamespaces(object target) => Get<string>(target, NamespacesName);

        public static void SetNamespaces(object target, IList<string> namespaces) => Set(target, NamespacesName, namespaces);

        public static void SetNamespaces(object target, params string[] namespaces) => Set(target, NamespacesName, namespaces);

        public static IList<AssemblyReference> GetReferences(object target) => Get<AssemblyReference>(target, ReferencesName);

        public static void SetReferences(object target, IList<AssemblyReference> references) => Set(target, ReferencesName, references);

        public static void SetReferences(object target, params AssemblyReference[] references) => Set(target, ReferencesName, references);

        public static IList<string> GetNamespacesForImplementation(object target) => Get<string>(target, NamespacesForImplementationName);

        public static void SetNamespacesForImplementation(object target, IList<string> namespaces) => Set(target, NamespacesForImplementationName, namespaces);

        public static IList<AssemblyReference> GetReferencesForImplementation(object target) => Get<AssemblyReference>(target, ReferencesForImplementationName);

        public static void SetReferencesForImplementation(object target, IList<AssemblyReference> references) => Set(target, ReferencesForImplementationName, references);

        /// <summary>The namespaces an activity sees: those set on it, else those of the workflow's implementation, else the defaults.</summary>
        public static IList<string> GetNamespacesInScope(Activity activity)
        {
            var own = GetNamespaces(activity);
            if (own.Count > 0)
            {
                return own;
            }
            var forImplementation = GetNamespacesForImplementation(activity);
            return forImplementation.Count > 0 ? forImplementation : DefaultNamespaces;
        }

        public static IList<AssemblyReference> GetReferencesInScope(Activity activity)
        {
            var own = GetReferences(activity);
            if (own.Count > 0)
            {
                return own;
            }
            var forImplementation = GetReferencesForImplementation(activity);
            return forImplementation.Count > 0 ? forImplementation : DefaultReferences;
        }

        private static IList<T> Get<T>(object target, string name)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            if (AttachedProperties.TryGetValue(target, name, out IList<T> values))
            {
                return values;
            }
            var created = new List<T>();
            AttachedProperties.SetValue(target, name, created);
            return created;
        }

        private static void Set<T>(object target, string name, IList<T> values)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            AttachedProperties.SetValue(target, name, values == null || values.Count == 0 ? null : values);
        }
    }
}
