/*
 * Hands NuGet's SignCommand a fixed SecureString through its IPasswordProvider interface.
 * GetPassword ignores the file path and cancellation token and returns the instance given at
 * construction in an already completed task.
 */
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Commands;

namespace UiPath.Studio.ProjectPackager.Packager.Models
{
    /// <summary>
    /// It is used when signing the package.
    /// </summary>
    public sealed class PasswordProvider : SignCommand.IPasswordProvider
    {
        private readonly SecureString _password;

        public PasswordProvider(SecureString password)
        {
            _password = password;
        }

        public Task<SecureString> GetPassword(string filePath, CancellationToken token)
        {
            return Task.FromResult(_password);
        }
    }
}
