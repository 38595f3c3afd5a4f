// Stand-in for System.Activities (the workflow runtime): the activity base classes, their
// contexts and metadata. Holds the activity tree the workflow file reader builds; it does not
// schedule or run workflows.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Activities.Validation;

namespace System.Activities
{
    public abstract class Activity
    {
        private string _displayName;

        protected Activity()
        {
            Constraints = new Collection<Constraint>();
        }

        public string DisplayName
        {
            get => _displayName ?? GetType().Name.Split('`')[0];
            set => _displayName = value;
        }

        /// <summary>Id given to each activity of a tree in walk order ("1", "1.1", ...).</summary>
        public string Id { get; internal set; }

        [Browsable(false)]
        protected virtual Func<Activity> Implementation { get; set; }

        /// <summary>The variables the activity declares (its Variables collection, where it has one).</summary>
        internal IList<Variable> RuntimeVariables =>
            (GetType().GetProperty("Variables", Type.EmptyTypes)?.GetValue(this) as IEnumerable<Variable>)?.ToList() ?? new List<Variable>();

        [Browsable(false)]
        protected Collection<Constraint> Constraints { get; }

        public override string ToString() => $"{Id}: {DisplayName}";
    }

    public abstract class ActivityWithResult : Activity
    {
        internal ActivityWithResult()
        {
        }

        public Type ResultType => ResultTypeCore;

        internal abstract Type ResultTypeCore { get; }

        [Browsable(false)]
        public OutArgument Result
        {
            get => ResultCore;
            set => ResultCore = value;
        }

        internal abstract OutArgument ResultCore { get; set; }
    }

    public abstract class Activity<TResult> : ActivityWithResult
    {
        public new OutArgument<TResult> Result { get; set; }

        internal override Type ResultTypeCore => typeof(TResult);

        internal override OutArgument ResultCore
        {
            get => Result;
            set => Result = (OutArgument<TResult>)value;
        }

        public static implicit operator Activity<TResult>(TResult constValue) => FromValue(constValue);

        public static Activity<TResult> FromValue(TResult constValue) => new Expressions.Literal<TResult>(constValue);
    }

    public abstract class CodeActivity : Activity
    {
        protected abstract void Execute(CodeActivityContext context);

        /// <summary>
        /// The empty body adds no arguments; the runtime's default CacheMetadata reflects over the
        /// public Argument properties and adds each.
        /// </summary>
        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
        }
    }

    public abstract class CodeActivity<TResult> : Activity<TResult>
    {
        protected abstract TResult Execute(CodeActivityContext context);

        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
        }
    }

    public abstract class AsyncCodeActivity : Activity
    {
        protected abstract IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state);

        protected abstract void EndExecute(AsyncCodeActivityContext context, IAsyncResult result);

        protected virtual void Cancel(AsyncCodeActivityContext context)
        {
        }

        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
        }
    }

    public abstract class AsyncCodeActivity<TResult> : Activity<TResult>
    {
        protected abstract IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state);

        protected abstract TResult EndExecute(AsyncCodeActivityContext context, IAsyncResult result);

        protected virtual void Cancel(AsyncCodeActivityContext context)
        {
        }

        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
        }
    }

    public abstract class NativeActivity : Activity
    {
        protected abstract void Execute(NativeActivityContext context);
    }

    public abstract class NativeActivity<TResult> : Activity<TResult>
    {
        protected abstract void Execute(NativeActivityContext context);
    }

    /// <summary>The values of arguments and variables while an activity runs.</summary>
    public class ActivityContext
    {
        private readonly Dictionary<object, object> _values = new Dictionary<object, object>();

        public T GetValue<T>(InArgument<T> argument) => (T)GetValue((Argument)argument);

        public T GetValue<T>(InOutArgument<T> argument) => (T)GetValue((Argument)argument);

        public T GetValue<T>(OutArgument<T> argument) => (T)GetValue((Argument)argument);

        public object GetValue(Argument argument)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(nameof(argument));
            }
            if (_values.TryGetValue(argument, out var value))
            {
                return value;
            }
            // Without a stored value only a literal expression supplies one; any other expression,
            // which the workflow runtime would evaluate, gives the type's default here, such as 0
            // for int.
            return argument.Expression is Expressions.ILiteral literal ? literal.Value : DefaultOf(argument.ArgumentType);
        }

        public T GetValue<T>(Variable<T> variable) => (T)GetValue((Variable)variable);

        public object GetValue(Variable variable)
        {
            if (_values.TryGetValue(variable, out var value))
            {
                return value;
            }
            // Likewise a variable whose Default is not a literal is not evaluated and gives its
            // type's default.
            return variable.Default is Expressions.ILiteral literal ? literal.Value : DefaultOf(variable.Type);
        }

        public void SetValue<T>(InArgument<T> argument, T value) => SetValue((Argument)argument, value);

        public void SetValue<T>(OutArgument<T> argument, T value) => SetValue((Argument)argument, value);

        public void SetValue<T>(InOutArgument<T> argument, T value) => SetValue((Argument)argument, value);

        public void SetValue(Argument argument, object value) => _values[argument ?? throw new ArgumentNullException(nameof(argument))] = value;

        public void SetValue<T>(Variable<T> variable, T value) => _values[variable] = value;

        public void SetValue(Variable variable, object value) => _values[variable] = value;

        internal static object DefaultOf(Type type) => type != null && type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    public sealed class CodeActivityContext : ActivityContext
    {
    }

    public sealed class AsyncCodeActivityContext : ActivityContext
    {
        public bool IsCancellationRequested { get; internal set; }

        /// <summary>
        /// This only sets IsCancellationRequested; the runtime's MarkCanceled leaves that flag
        /// alone and throws unless cancellation was already requested.
        /// </summary>
        public void MarkCanceled() => IsCancellationRequested = true;
    }

    public class NativeActivityContext : ActivityContext
    {
        public bool IsCancellationRequested { get; internal set; }

        /// <summary>
        /// As above, this only sets the flag, where the runtime would throw unless cancellation was
        /// requested.
        /// </summary>
        public void MarkCanceled() => IsCancellationRequested = true;
    }

    public enum ActivityInstanceState
    {
        Executing,
        Closed,
        Canceled,
        Faulted,
    }

    public struct CodeActivityMetadata
    {
        private readonly List<RuntimeArgument> _arguments;

        internal CodeActivityMetadata(List<RuntimeArgument> arguments)
        {
            _arguments = arguments;
        }

        /// <summary>
        /// A default struct drops the argument silently; the runtime's metadata throws when used
        /// outside CacheMetadata.
        /// </summary>
        public void AddArgument(RuntimeArgument argument) => _arguments?.Add(argument);

        public void Bind(Argument binding, RuntimeArgument argument) => argument.BoundArgument = binding;
    }

    public class InvalidWorkflowException : Exception
    {
        public InvalidWorkflowException()
        {
        }

        public InvalidWorkflowException(string message) : base(message)
        {
        }

        public InvalidWorkflowException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }
}
