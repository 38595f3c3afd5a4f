/*
 * Base for validable items: GetValidator lazily creates the validator a subclass assigns, or
 * returns null.
 */
using System;

using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Validation
{
    public abstract class ValidableItem : IValidable
    {
        protected Lazy<IValidator> _validator;

        public virtual IValidator GetValidator()
        {
            return _validator?.Value;
        }
    }
}
