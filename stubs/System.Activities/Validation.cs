// Stand-in for System.Activities.Validation (the workflow runtime's validation): checks that each
// activity of a workflow has its required arguments and that its expressions compile, and reports
// what is missing or does not compile.
using System.Activities.Expressions;
using System.Activities.XamlIntegration;
using System.Collections.ObjectModel;
using System.Reflection;

namespace System.Activities.Validation
{
    public class ValidationError
    {
        public ValidationError(string message) : this(message, false)
        {
        }

        public ValidationError(string message, bool isWarning) : this(message, isWarning, string.Empty)
        {
        }

        public ValidationError(string message, bool isWarning, string propertyName) : this(message, isWarning, propertyName, null)
        {
        }

        public ValidationError(string message, bool isWarning, string propertyName, object sourceDetail)
        {
            Message = message;
            IsWarning = isWarning;
            PropertyName = propertyName;
            SourceDetail = sourceDetail;
        }

        public string Message { get; internal set; }

        public bool IsWarning { get; private set; }

        public string PropertyName { get; private set; }

        public string Id { get; internal set; }

        public Activity Source { get; internal set; }

        public object SourceDetail { get; private set; }

        public override string ToString() => $"{(IsWarning ? "Warning" : "Error")}: {Message}";
    }

    public class ValidationResults
    {
        internal ValidationResults(IList<ValidationError> allValidationErrors)
        {
            Errors = new ReadOnlyCollection<ValidationError>(allValidationErrors.Where(e => !e.IsWarning).ToList());
            Warnings = new ReadOnlyCollection<ValidationError>(allValidationErrors.Where(e => e.IsWarning).ToList());
        }

        public ReadOnlyCollection<ValidationError> Errors { get; }

        public ReadOnlyCollection<ValidationError> Warnings { get; }
    }

    public class ValidationSettings
    {
        public CancellationToken CancellationToken { get; set; }

        public bool SingleLevel { get; set; }

        public bool SkipValidatingRootConfiguration { get; set; }

        public bool OnlyUseAdditionalConstraints { get; set; }

        public bool PrepareForRuntime { get; set; }

        public bool ForceExpressionCache { get; set; }

        public Func<AssemblyName, Assembly> MissingAssemblyResolver { get; set; }

        public IDictionary<Type, IList<Constraint>> AdditionalConstraints { get; } = new Dictionary<Type, IList<Constraint>>();
    }

    /// <summary>A rule attached to an activity type; checked by the host, kept here as part of the tree.</summary>
    public abstract class Constraint : NativeActivity
    {
        /// <summary>
        /// Empty here and never run by Validate; the library's Constraint runs its body against the
        /// activity it checks and adds the errors that body reports.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
        }
    }

    public static class ActivityValidationServices
    {
        public static ValidationResults Validate(Activity toValidate) => Validate(toValidate, new ValidationSettings());

        /// <summary>Walks the tree and reports each required argument left without a value.</summary>
        public static ValidationResults Validate(Activity toValidate, ValidationSettings settings)
        {
            if (toValidate == null)
            {
                throw new ArgumentNullException(nameof(toValidate));
            }
            settings ??= new ValidationSettings();
            // Of the settings, only CancellationToken, SingleLevel and
            // SkipValidatingRootConfiguration are read below. AdditionalConstraints,
            // OnlyUseAdditionalConstraints and the other options are ignored, unlike in the
            // library, which runs the constraints listed in AdditionalConstraints.
            WorkflowInspectionServices.CacheMetadata(toValidate);
            var errors = new List<ValidationError>();
            var seen = new HashSet<Activity>();
            var pending = new Stack<Activity>();
            pending.Push(toValidate);
            string language = null;
            while (pending.Count > 0)
            {
                settings.CancellationToken.ThrowIfCancellationRequested();
                var activity = pending.Pop();
                if (!seen.Add(activity))
                {
                    continue;
                }
                language ??= (activity as ITextExpression)?.Language;
                if (activity != toValidate || !settings.SkipValidatingRootConfiguration)
                {
                    CheckRequiredArguments(activity, errors);
                }
                if (settings.SingleLevel && activity != toValidate)
                {
                    continue;
                }
                foreach (var child in WorkflowInspectionServices.GetActivities(activity))
                {
                    pending.Push(child);
                }
            }
            if (language != null)
            {
                CheckExpressions(toValidate, language, errors);
            }
            return new ValidationResults(errors);
        }

        /// <summary>Compiles the tree's expressions (in the language they are written in) and reports each compile error.</summary>
        private static void CheckExpressions(Activity root, string language, List<ValidationError> errors)
        {
            var compiler = new TextExpressionCompiler(new TextExpressionCompilerSettings { Activity = root, Language = language, ForImplementation = true });
            foreach (var error in compiler.Compile().CompilerMessages.Where(m => !m.IsWarning))
            {
                var source = error.Expression ?? root;
                var message = error.Expression is ITextExpression expression
                    ? $"Compiler error(s) encountered processing expression \"{expression.ExpressionText}\". {error.Message}"
                    : error.Message;
                errors.Add(new ValidationError(message, false, string.Empty, error) { Source = source, Id = source.Id });
            }
        }

        private static void CheckRequiredArguments(Activity activity, List<ValidationError> errors)
        {
            foreach (var property in activity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.GetCustomAttribute<RequiredArgumentAttribute>() == null)
                {
                    continue;
                }
                var value = property.GetValue(activity);
                if (value == null || value is Argument { Expression: null } && !(value is OutArgument))
                {
                    errors.Add(new ValidationError($"Value for a required activity argument '{property.Name}' was not supplied.", false, property.Name)
                    {
                        Source = activity,
                        Id = activity.Id,
                    });
                }
            }
        }
    }
}
