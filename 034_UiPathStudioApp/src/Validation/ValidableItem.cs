using System;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Validation
{
    /// <summary>
    /// Represents an item that can be validated.
    /// </summary>
    public abstract class ValidableItem : IValidable
    {
        /// <summary>
        /// Validator instance.
        /// </summary>
        protected Lazy<IValidator> _validator;

        /// <summary>
        /// Gets the validator for this object.
        /// </summary>
        /// <returns>The validator for this object.</returns>
        public virtual IValidator GetValidator()
        {
            // This returns null when no validator was assigned. The validator is created on first
            // access and reused afterwards.
            return _validator?.Value;
        }
    }
}
