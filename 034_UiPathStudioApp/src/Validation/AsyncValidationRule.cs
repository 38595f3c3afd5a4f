namespace UiPath.Studio.App.Validation
{
    /// <summary>
    /// Wraps one or more async validations into a single parent, to allow scenarios where you have to navigate to another tab/window in order to fix an error.
    /// </summary>
    public class AsyncValidationRule : ValidationRule, IAsyncValidation
    {
        public event EventHandler<ValidationResult> OnValidationUpdated;
        internal IEnumerable<(IAsyncValidator, Func<ValidationResult>, Func<Task<ValidationResult>>)> Sources => _sources;
        
        private readonly List<(IAsyncValidator, Func<ValidationResult>, Func<Task<ValidationResult>>)> _sources
            = new List<(IAsyncValidator, Func<ValidationResult>, Func<Task<ValidationResult>>)>();
        private ValidationResult _completedResult = ValidationResult.EmptyResult;

        public AsyncValidationRule() : base(_ => ValidationResult.EmptyResult) { }

        /// <summary>
        /// Adds another validation to this wrapper.
        /// </summary>
        /// <param name="validator">The async validator.</param>
        /// <param name="rule">The synchronous validation rule.</param>
        public void AddAsyncValidation(IAsyncValidator validator, Func<ValidationResult> rule)
        {
            validator.OnValidationUpdated += OnSourceValidationUpdated;
            _sources.Add((validator, rule, null));
        }
        
        /// <summary>
        /// Adds another validation to this wrapper.
        /// </summary>
        /// <param name="validator">The async validator.</param>
        /// <param name="rule">The asynchronous validation rule.</param>
        public void AddAsyncValidation(IAsyncValidator validator, Func<Task<ValidationResult>> rule)
        {
            validator.OnValidationUpdated += OnSourceValidationUpdated;
            _sources.Add((validator, null, rule));
        }

        public override IValidationResult ApplyRule(Dictionary<string, object?> propertiesValues)
        {
            ClearAsyncValidations();
            _completedResult = base.ApplyRule(propertiesValues) as ValidationResult;
            var firstResult = _completedResult;
            foreach (var source in _sources)
            {
                // the built-in rule is always old, and we want to return the latest synchronous
                // result so we do not use it 
                if(source.Item2 != null)
                    firstResult = firstResult.ConcatCheck(() => source.Item1.BeginValidateAsync(source.Item2), false);
                if(source.Item3 != null)
                    firstResult = firstResult.ConcatCheck(() => source.Item1.BeginValidateAsync(source.Item3), false);
            }

            return firstResult;
        }

        /// <summary>
        /// Removes all child validation rules.
        /// </summary>
        public void ClearAsyncValidations()
        {
            foreach (var (validator, _, _) in _sources)
            {
                validator.Cancel();
                validator.OnValidationUpdated -= OnSourceValidationUpdated;
            }
            
            _sources.Clear();
        }

        private void OnSourceValidationUpdated(object sender, ValidationResult e)
        {
            _completedResult = _completedResult.ConcatCheck(() => e, false);
            OnValidationUpdated?.Invoke(this, _completedResult);
        }
    }
}
