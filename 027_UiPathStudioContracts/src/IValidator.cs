/*
 * CanValidate checks settings applicability; Validate runs asynchronously with settings and a
 * cancellation token, returning an ItemValidationResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IValidator
    {
        bool CanValidate(ValidationSettings validationSettings);

        Task<ItemValidationResult> Validate(ValidationSettings validationSettings, CancellationToken cancellationToken);
    }
}
