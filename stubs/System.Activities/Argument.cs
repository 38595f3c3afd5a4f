// Stand-in for System.Activities (the workflow runtime): arguments, variables, locations and
// delegates as the workflow file reader and the code build them.
using System.Activities.Expressions;
using System.Collections.ObjectModel;

namespace System.Activities
{
    public enum ArgumentDirection
    {
        In,
        Out,
        InOut,
    }

    [Flags]
    public enum VariableModifiers
    {
        None = 0,
        ReadOnly = 1,
        Mapped = 2,
    }

    public abstract class Argument
    {
        internal Argument(Type argumentType, ArgumentDirection direction)
        {
            ArgumentType = argumentType;
            Direction = direction;
        }

        public Type ArgumentType { get; }

        public ArgumentDirection Direction { get; }

        public ActivityWithResult Expression { get; set; }

        public object Get(ActivityContext context) => context.GetValue(this);

        public T Get<T>(ActivityContext context) => (T)context.GetValue(this);

        public void Set(ActivityContext context, object value) => context.SetValue(this, value);

        /// <summary>
        /// Unlike the runtime, which rejects a value outside the enum, this stub turns any
        /// direction other than In or Out into an InOutArgument.
        /// </summary>
        public static Argument Create(Type type, ArgumentDirection direction)
        {
            var generic = direction switch
            {
                ArgumentDirection.In => typeof(InArgument<>),
                ArgumentDirection.Out => typeof(OutArgument<>),
                _ => typeof(InOutArgument<>),
            };
            return (Argument)Activator.CreateInstance(generic.MakeGenericType(type ?? throw new ArgumentNullException(nameof(type))));
        }

        /// <summary>An argument of the same type and direction whose value is the named argument of the enclosing activity.</summary>
        public static Argument CreateReference(Argument argumentToReference, string referencedArgumentName)
        {
            // A null argumentToReference fails here with a NullReferenceException, and a null or
            // empty referencedArgumentName is accepted. The runtime throws argument exceptions for
            // both.
            var argument = Create(argumentToReference.ArgumentType, argumentToReference.Direction);
            var valueType = argumentToReference.Direction == ArgumentDirection.In ? typeof(ArgumentValue<>) : typeof(ArgumentReference<>);
            var expressionType = valueType.MakeGenericType(argumentToReference.ArgumentType);
            var expression = (ActivityWithResult)Activator.CreateInstance(expressionType, referencedArgumentName);
            argument.Expression = expression;
            return argument;
        }

        public override string ToString() => Expression?.ToString() ?? string.Empty;
    }

    public abstract class InArgument : Argument
    {
        internal InArgument(Type argumentType) : base(argumentType, ArgumentDirection.In)
        {
        }
    }

    public abstract class OutArgument : Argument
    {
        internal OutArgument(Type argumentType) : base(argumentType, ArgumentDirection.Out)
        {
        }
    }

    public abstract class InOutArgument : Argument
    {
        internal InOutArgument(Type argumentType) : base(argumentType, ArgumentDirection.InOut)
        {
        }
    }

    public sealed class InArgument<T> : InArgument
    {
        public InArgument() : base(typeof(T))
        {
        }

        public InArgument(T constValue) : this()
        {
            Expression = new Literal<T>(constValue);
        }

        public InArgument(Activity<T> expression) : this()
        {
            Expression = expression;
        }

        public InArgument(Variable variable) : this()
        {
            if (variable != null)
            {
                Expression = new VariableValue<T>(variable);
            }
        }

        public InArgument(DelegateArgument delegateArgument) : this()
        {
            if (delegateArgument != null)
            {
                Expression = new DelegateArgumentValue<T>(delegateArgument);
            }
        }

        public new Activity<T> Expression
        {
            get => (Activity<T>)base.Expression;
            set => base.Expression = value;
        }

        public new T Get(ActivityContext context) => context.GetValue(this);

        public void Set(ActivityContext context, T value) => context.SetValue(this, value);

        public static InArgument<T> FromValue(T constValue) => new InArgument<T>(constValue);

        public static implicit operator InArgument<T>(T constValue) => FromValue(constValue);

        public static implicit operator InArgument<T>(Variable variable) => new InArgument<T>(variable);

        public static implicit operator InArgument<T>(Activity<T> expression) => new InArgument<T>(expression);

        public static implicit operator InArgument<T>(DelegateArgument delegateArgument) => new InArgument<T>(delegateArgument);
    }

    public sealed class OutArgument<T> : OutArgument
    {
        public OutArgument() : base(typeof(T))
        {
        }

        public OutArgument(Activity<Location<T>> expression) : this()
        {
            base.Expression = expression;
        }

        public OutArgument(Variable variable) : this()
        {
            if (variable != null)
            {
                base.Expression = new VariableReference<T>(variable);
            }
        }

        public OutArgument(DelegateArgument delegateArgument) : this()
        {
            if (delegateArgument != null)
            {
                base.Expression = new DelegateArgumentReference<T>(delegateArgument);
            }
        }

        public new Activity<Location<T>> Expression
        {
            get => (Activity<Location<T>>)base.Expression;
            set => base.Expression = value;
        }

        public new T Get(ActivityContext context) => context.GetValue(this);

        public void Set(ActivityContext context, T value) => context.SetValue(this, value);

        public static implicit operator OutArgument<T>(Variable variable) => new OutArgument<T>(variable);

        public static implicit operator OutArgument<T>(Activity<Location<T>> expression) => new OutArgument<T>(expression);

        public static implicit operator OutArgument<T>(DelegateArgument delegateArgument) => new OutArgument<T>(delegateArgument);
    }

    public sealed class InOutArgument<T> : InOutArgument
    {
        public InOutArgument() : base(typeof(T))
        {
        }

        public InOutArgument(Activity<Location<T>> expression) : this()
        {
            base.Expression = expression;
        }

        public InOutArgument(Variable variable) : this()
        {
            if (variable != null)
            {
                base.Expression = new VariableReference<T>(variable);
            }
        }

        public new Activity<Location<T>> Expression
        {
            get => (Activity<Location<T>>)base.Expression;
            set => base.Expression = value;
        }

        public new T Get(ActivityContext context) => context.GetValue(this);

        public void Set(ActivityContext context, T value) => context.SetValue(this, value);

        public static implicit operator InOutArgument<T>(Variable variable) => new InOutArgument<T>(variable);

        public static implicit operator InOutArgument<T>(Activity<Location<T>> expression) => new InOutArgument<T>(expression);
    }

    /// <summary>A named, typed place an expression can refer to: a variable, an argument or a delegate argument.</summary>
    public abstract class LocationReference
    {
        public string Name => NameCore;

        public Type Type => TypeCore;

        protected abstract string NameCore { get; }

        protected abstract Type TypeCore { get; }
    }

    public sealed class RuntimeArgument : LocationReference
    {
        public RuntimeArgument(string name, Type argumentType, ArgumentDirection direction)
            : this(name, argumentType, direction, false)
        {
        }

        public RuntimeArgument(string name, Type argumentType, ArgumentDirection direction, bool isRequired)
        {
            // Unlike the runtime, which throws on a null or empty name or a null type, this stub
            // stores them as given.
            Name = name;
            Type = argumentType;
            Direction = direction;
            IsRequired = isRequired;
        }

        public new string Name { get; }

        public new Type Type { get; }

        public ArgumentDirection Direction { get; }

        public bool IsRequired { get; }

        protected override string NameCore => Name;

        protected override Type TypeCore => Type;

        internal Argument BoundArgument { get; set; }
    }

    public abstract class Location
    {
        public object Value
        {
            get => ValueCore;
            set => ValueCore = value;
        }

        protected abstract object ValueCore { get; set; }
    }

    public class Location<T> : Location
    {
        public virtual T Value { get; set; }

        protected override object ValueCore
        {
            get => Value;
            set => Value = (T)value;
        }
    }

    public abstract class Variable : LocationReference
    {
        internal Variable(Type type)
        {
            Type = type;
        }

        public new string Name { get; set; }

        public new Type Type { get; }

        protected override string NameCore => Name;

        protected override Type TypeCore => Type;

        public VariableModifiers Modifiers { get; set; }

        public ActivityWithResult Default { get; set; }

        public static Variable Create(string name, Type type, VariableModifiers modifiers)
        {
            var variable = (Variable)Activator.CreateInstance(typeof(Variable<>).MakeGenericType(type ?? throw new ArgumentNullException(nameof(type))));
            variable.Name = name;
            variable.Modifiers = modifiers;
            return variable;
        }

        public override string ToString() => Name;
    }

    public sealed class Variable<T> : Variable
    {
        public Variable() : base(typeof(T))
        {
        }

        public Variable(string name) : this()
        {
            Name = name;
        }

        public Variable(string name, T defaultValue) : this(name)
        {
            Default = new Literal<T>(defaultValue);
        }

        public new Activity<T> Default
        {
            get => (Activity<T>)base.Default;
            set => base.Default = value;
        }

        public T Get(ActivityContext context) => context.GetValue(this);

        public void Set(ActivityContext context, T value) => context.SetValue(this, value);
    }

    public abstract class DelegateArgument : LocationReference
    {
        internal DelegateArgument(Type type, ArgumentDirection direction)
        {
            Type = type;
            Direction = direction;
        }

        public new string Name { get; set; }

        public new Type Type { get; }

        protected override string NameCore => Name;

        protected override Type TypeCore => Type;

        public ArgumentDirection Direction { get; }
    }

    public abstract class DelegateInArgument : DelegateArgument
    {
        internal DelegateInArgument(Type type) : base(type, ArgumentDirection.In)
        {
        }
    }

    public sealed class DelegateInArgument<T> : DelegateInArgument
    {
        public DelegateInArgument() : base(typeof(T))
        {
        }

        public DelegateInArgument(string name) : this()
        {
            Name = name;
        }
    }

    /// <summary>A child activity with arguments of its own (the handler of a ForEach, a Catch, a trigger).</summary>
    public abstract class ActivityDelegate
    {
        public string DisplayName { get; set; }

        public Activity Handler { get; set; }

        /// <summary>The delegate's arguments, in declaration order.</summary>
        internal virtual IEnumerable<DelegateArgument> DelegateArguments => Enumerable.Empty<DelegateArgument>();
    }

    public sealed class ActivityAction : ActivityDelegate
    {
    }

    public sealed class ActivityAction<T> : ActivityDelegate
    {
        public DelegateInArgument<T> Argument { get; set; }

        internal override IEnumerable<DelegateArgument> DelegateArguments => new DelegateArgument[] { Argument }.Where(a => a != null);
    }

    public sealed class ActivityAction<T1, T2> : ActivityDelegate
    {
        public DelegateInArgument<T1> Argument1 { get; set; }

        public DelegateInArgument<T2> Argument2 { get; set; }

        internal override IEnumerable<DelegateArgument> DelegateArguments => new DelegateArgument[] { Argument1, Argument2 }.Where(a => a != null);
    }
}
