// Stands in for NuGet.Commands.SignCommand of the NuGet.Commands package (not served here): only the
// password-provider contract that 029's PasswordProvider implements for signing a package.
using System.Security;
using System.Threading;
using System.Threading.Tasks;

namespace NuGet.Commands
{
    public static class SignCommand
    {
        public interface IPasswordProvider
        {
            Task<SecureString> GetPassword(string filePath, CancellationToken token);
        }
    }
}
