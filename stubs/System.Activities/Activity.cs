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

        protected internal virtual void CacheMetadata(ActivityMetadata metadata)
        {
        }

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

        protected virtual void CacheMetadata(NativeActivityMetadata metadata)
        {
        }
    }

    public abstract class NativeActivity<TResult> : Activity<TResult>
    {
        protected abstract void Execute(NativeActivityContext context);

        protected virtual void CacheMetadata(NativeActivityMetadata metadata)
        {
        }
    }

    /// <summary>The values of arguments and variables while an activity runs.</summary>
    public class ActivityContext
    {
        private readonly Dictionary<object, object> _values = new Dictionary<object, object>();

        public Guid WorkflowInstanceId { get; } = Guid.NewGuid();

        public string ActivityInstanceId { get; internal set; } = "1";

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
            return argument.Expression is Expressions.ILiteral literal ? literal.Value : DefaultOf(argument.ArgumentType);
        }

        public T GetValue<T>(Variable<T> variable) => (T)GetValue((Variable)variable);

        public object GetValue(Variable variable)
        {
            if (_values.TryGetValue(variable, out var value))
            {
                return value;
            }
            return variable.Default is Expressions.ILiteral literal ? literal.Value : DefaultOf(variable.Type);
        }

        public void SetValue<T>(InArgument<T> argument, T value) => SetValue((Argument)argument, value);

        public void SetValue<T>(OutArgument<T> argument, T value) => SetValue((Argument)argument, value);

        public void SetValue<T>(InOutArgument<T> argument, T value) => SetValue((Argument)argument, value);

        public void SetValue(Argument argument, object value) => _values[argument ?? throw new ArgumentNullException(nameof(argument))] = value;

        public void SetValue<T>(Variable<T> variable, T value) => _values[variable] = value;

        public void SetValue(Variable variable, object value) => _values[variable] = value;

        public T GetExtension<T>() where T : class => _extensions.OfType<T>().FirstOrDefault();

        internal readonly List<object> _extensions = new List<object>();

        internal static object DefaultOf(Type type) => type != null && type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    public sealed class CodeActivityContext : ActivityContext
    {
    }

    public sealed class AsyncCodeActivityContext : ActivityContext
    {
        public object UserState { get; set; }

        public bool IsCancellationRequested { get; internal set; }

        public void MarkCanceled() => IsCancellationRequested = true;
    }

    public class NativeActivityContext : ActivityContext
    {
        public bool IsCancellationRequested { get; internal set; }

        public void MarkCanceled() => IsCancellationRequested = true;
    }

    public enum ActivityInstanceState
    {
        Executing,
        Closed,
        Canceled,
        Faulted,
    }

    /// <summary>What an activity declares about its arguments, variables and children.</summary>
    public struct ActivityMetadata
    {
        internal ActivityMetadata(List<RuntimeArgument> arguments, List<ValidationError> errors)
        {
            Arguments = arguments;
            Errors = errors;
        }

        internal List<RuntimeArgument> Arguments { get; }

        internal List<ValidationError> Errors { get; }

        public void AddArgument(RuntimeArgument argument) => Arguments?.Add(argument);

        public void Bind(Argument binding, RuntimeArgument argument) => argument.BoundArgument = binding;

        public void AddValidationError(string message) => Errors?.Add(new ValidationError(message));
    }

    public struct CodeActivityMetadata
    {
        private readonly List<RuntimeArgument> _arguments;
        private readonly List<ValidationError> _errors;

        internal CodeActivityMetadata(List<RuntimeArgument> arguments, List<ValidationError> errors)
        {
            _arguments = arguments;
            _errors = errors;
        }

        public void AddArgument(RuntimeArgument argument) => _arguments?.Add(argument);

        public void Bind(Argument binding, RuntimeArgument argument) => argument.BoundArgument = binding;

        public void AddValidationError(string message) => _errors?.Add(new ValidationError(message));

        public void AddValidationError(ValidationError error) => _errors?.Add(error);
    }

    public struct NativeActivityMetadata
    {
        private readonly List<RuntimeArgument> _arguments;
        private readonly List<ValidationError> _errors;

        internal NativeActivityMetadata(List<RuntimeArgument> arguments, List<ValidationError> errors)
        {
            _arguments = arguments;
            _errors = errors;
        }

        public void AddArgument(RuntimeArgument argument) => _arguments?.Add(argument);

        public void Bind(Argument binding, RuntimeArgument argument) => argument.BoundArgument = binding;

        public void AddValidationError(string message) => _errors?.Add(new ValidationError(message));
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
