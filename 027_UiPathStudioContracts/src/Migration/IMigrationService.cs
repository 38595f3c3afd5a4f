/*
 * Declares a single parameterless, synchronous Migrate operation with no result.
 */
namespace UiPath.Studio.Contracts.Migration
{
    public interface IMigrationService
    {
        void Migrate();
    }
}
