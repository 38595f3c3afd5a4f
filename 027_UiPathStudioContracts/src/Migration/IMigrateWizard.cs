/*
 * Checks whether migration is available and runs it asynchronously, returning success.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Migration
{
  public interface IMigrateWizard
  {
    bool IsAvailable();

    Task<bool> MigrateAsync();
  }
}
