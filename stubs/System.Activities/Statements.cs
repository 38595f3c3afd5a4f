// Stand-in for System.Activities.Statements (the workflow runtime's standard activities): the
// activities a workflow file holds, with the properties the file sets. They are read and walked,
// not run.
using System.Collections.ObjectModel;

namespace System.Activities.Statements
{
    /// <summary>Activities whose children are not plain activity-valued properties (flowchart nodes, states, catches).</summary>
    internal interface IChildActivities
    {
        IEnumerable<Activity> GetChildren();
    }

    public sealed class Sequence : NativeActivity
    {
        public Collection<Variable> Variables { get; } = new Collection<Variable>();

        public Collection<Activity> Activities { get; } = new Collection<Activity>();

        /// <summary>
        /// Empty in this stub, so a Sequence runs none of its Activities; the System.Activities
        /// Sequence schedules each of them in turn.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class Parallel : NativeActivity
    {
        public Collection<Variable> Variables { get; } = new Collection<Variable>();

        public Collection<Activity> Branches { get; } = new Collection<Activity>();

        public Activity<bool> CompletionCondition { get; set; }

        /// <summary>
        /// Empty here, so no branch is scheduled and CompletionCondition is never evaluated,
        /// whereas the library's Parallel schedules every branch at once.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class Assign : CodeActivity
    {
        [RequiredArgument]
        public OutArgument To { get; set; }

        [RequiredArgument]
        public InArgument Value { get; set; }

        protected override void Execute(CodeActivityContext context) => To?.Set(context, Value?.Get(context));
    }

    public sealed class Assign<T> : CodeActivity
    {
        [RequiredArgument]
        public OutArgument<T> To { get; set; }

        [RequiredArgument]
        public InArgument<T> Value { get; set; }

        protected override void Execute(CodeActivityContext context) => To?.Set(context, Value == null ? default : Value.Get(context));
    }

    public sealed class Delay : NativeActivity
    {
        [RequiredArgument]
        public InArgument<TimeSpan> Duration { get; set; }

        /// <summary>
        /// Returns at once in this stub; the library's Delay sets a timer for Duration and
        /// completes only when that timer fires.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class If : NativeActivity
    {
        public If()
        {
        }

        public If(Activity<bool> condition)
        {
            Condition = new InArgument<bool>(condition);
        }

        [RequiredArgument]
        public InArgument<bool> Condition { get; set; }

        public Activity Then { get; set; }

        public Activity Else { get; set; }

        /// <summary>
        /// Empty in this stub, so neither Then nor Else runs; the library's If evaluates Condition
        /// and schedules one of the two.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class While : NativeActivity
    {
        public Collection<Variable> Variables { get; } = new Collection<Variable>();

        public Activity<bool> Condition { get; set; }

        public Activity Body { get; set; }

        /// <summary>
        /// Empty here, so Body never runs; the library's While evaluates Condition and repeats Body
        /// for as long as it is true.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class ForEach<T> : NativeActivity
    {
        [RequiredArgument]
        public InArgument<IEnumerable<T>> Values { get; set; }

        public ActivityAction<T> Body { get; set; }

        /// <summary>
        /// Empty in this stub; the library's ForEach invokes Body once for each item of Values.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class Switch<T> : NativeActivity
    {
        [RequiredArgument]
        public InArgument<T> Expression { get; set; }

        public IDictionary<T, Activity> Cases { get; } = new Dictionary<T, Activity>();

        public Activity Default { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class TryCatch : NativeActivity, IChildActivities
    {
        public Collection<Variable> Variables { get; } = new Collection<Variable>();

        public Activity Try { get; set; }

        public Collection<Catch> Catches { get; } = new Collection<Catch>();

        public Activity Finally { get; set; }

        /// <summary>
        /// Empty in this stub, so Try, the catches and Finally never run; the library's TryCatch
        /// runs Try and hands a fault to the matching Catch.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }

        IEnumerable<Activity> IChildActivities.GetChildren() =>
            new[] { Try }.Concat(Catches.Select(c => c.ActionHandler)).Concat(new[] { Finally });
    }

    public abstract class Catch
    {
        internal Catch()
        {
        }

        public abstract Type ExceptionType { get; }

        internal abstract Activity ActionHandler { get; }
    }

    public sealed class Catch<TException> : Catch where TException : Exception
    {
        public override Type ExceptionType => typeof(TException);

        public ActivityAction<TException> Action { get; set; }

        internal override Activity ActionHandler => Action?.Handler;
    }

    public sealed class Throw : CodeActivity
    {
        [RequiredArgument]
        public InArgument<Exception> Exception { get; set; }

        protected override void Execute(CodeActivityContext context) => throw Exception.Get(context);
    }

    public sealed class Rethrow : NativeActivity
    {
        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class WriteLine : CodeActivity
    {
        public InArgument<string> Text { get; set; }

        public InArgument<TextWriter> TextWriter { get; set; }

        protected override void Execute(CodeActivityContext context) =>
            (TextWriter?.Get(context) ?? Console.Out).WriteLine(Text?.Get(context));
    }

    public sealed class InvokeAction : NativeActivity
    {
        [RequiredArgument]
        public ActivityAction Action { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class InvokeAction<T> : NativeActivity
    {
        [RequiredArgument]
        public InArgument<T> Argument { get; set; }

        [RequiredArgument]
        public ActivityAction<T> Action { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public sealed class Flowchart : NativeActivity, IChildActivities
    {
        public Collection<Variable> Variables { get; } = new Collection<Variable>();

        public FlowNode StartNode { get; set; }

        public Collection<FlowNode> Nodes { get; } = new Collection<FlowNode>();

        public bool ValidateUnconnectedNodes { get; set; }

        /// <summary>
        /// Empty here; the library's Flowchart runs from StartNode along the links between its
        /// nodes.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }

        IEnumerable<Activity> IChildActivities.GetChildren()
        {
            var seen = new HashSet<FlowNode>();
            var pending = new Queue<FlowNode>(new[] { StartNode }.Concat(Nodes).Where(n => n != null));
            while (pending.Count > 0)
            {
                var node = pending.Dequeue();
                if (!seen.Add(node))
                {
                    continue;
                }
                foreach (var activity in node.GetActivities())
                {
                    yield return activity;
                }
                foreach (var next in node.GetNextNodes().Where(n => n != null))
                {
                    pending.Enqueue(next);
                }
            }
        }
    }

    public abstract class FlowNode
    {
        internal FlowNode()
        {
        }

        internal abstract IEnumerable<Activity> GetActivities();

        internal abstract IEnumerable<FlowNode> GetNextNodes();
    }

    public sealed class FlowStep : FlowNode
    {
        public Activity Action { get; set; }

        public FlowNode Next { get; set; }

        internal override IEnumerable<Activity> GetActivities() => new[] { Action }.Where(a => a != null);

        internal override IEnumerable<FlowNode> GetNextNodes() => new[] { Next };
    }

    public sealed class FlowDecision : FlowNode
    {
        public FlowDecision()
        {
        }

        public FlowDecision(Activity<bool> condition)
        {
            Condition = condition;
        }

        public Activity<bool> Condition { get; set; }

        public string DisplayName { get; set; } = "Decision";

        public FlowNode True { get; set; }

        public FlowNode False { get; set; }

        internal override IEnumerable<Activity> GetActivities() => new Activity[] { Condition }.Where(a => a != null);

        internal override IEnumerable<FlowNode> GetNextNodes() => new[] { True, False };
    }

    public sealed class FlowSwitch<T> : FlowNode
    {
        public Activity<T> Expression { get; set; }

        public string DisplayName { get; set; } = "Switch";

        public FlowNode Default { get; set; }

        public IDictionary<T, FlowNode> Cases { get; } = new Dictionary<T, FlowNode>();

        internal override IEnumerable<Activity> GetActivities() => new Activity[] { Expression }.Where(a => a != null);

        internal override IEnumerable<FlowNode> GetNextNodes() => new[] { Default }.Concat(Cases.Values);
    }

    public sealed class StateMachine : NativeActivity, IChildActivities
    {
        public Collection<Variable> Variables { get; } = new Collection<Variable>();

        public State InitialState { get; set; }

        public Collection<State> States { get; } = new Collection<State>();

        /// <summary>
        /// Empty here; the library's StateMachine enters InitialState and follows transitions until
        /// it reaches a final state.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }

        IEnumerable<Activity> IChildActivities.GetChildren() => GetStates().SelectMany(s => s.GetActivities());

        /// <summary>The initial state, the States and those their transitions lead to.</summary>
        internal IEnumerable<State> GetStates()
        {
            var seen = new HashSet<State>();
            var pending = new Queue<State>(new[] { InitialState }.Concat(States).Where(s => s != null));
            while (pending.Count > 0)
            {
                var state = pending.Dequeue();
                if (!seen.Add(state))
                {
                    continue;
                }
                yield return state;
                foreach (var transition in state.Transitions.Where(t => t.To != null))
                {
                    pending.Enqueue(transition.To);
                }
            }
        }
    }

    public sealed class State
    {
        public string DisplayName { get; set; } = "State";

        public Activity Entry { get; set; }

        public Activity Exit { get; set; }

        public Collection<Transition> Transitions { get; } = new Collection<Transition>();

        public Collection<Variable> Variables { get; } = new Collection<Variable>();

        public bool IsFinal { get; set; }

        /// <summary>The activities that see the state's variables: its entry, exit and transitions' (none left out where unset).</summary>
        internal IEnumerable<Activity> GetActivities() =>
            new[] { Entry, Exit }.Concat(Transitions.SelectMany(t => new Activity[] { t.Trigger, t.Condition, t.Action }));
    }

    public sealed class Transition
    {
        public string DisplayName { get; set; } = "Transition";

        public Activity Trigger { get; set; }

        public Activity<bool> Condition { get; set; }

        public Activity Action { get; set; }

        public State To { get; set; }
    }
}
