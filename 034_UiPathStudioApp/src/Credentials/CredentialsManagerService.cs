/*
 * Loads, saves and deletes a user/password login in the Windows credential store through the
 * CredentialManagement library, using the given id as the credential target. The login's MethodId
 * travels in the credential's Description. Every operation traces and swallows exceptions: Load
 * then returns null, Save does nothing more, and Delete returns false. Load and Delete treat a
 * credential that has neither username nor password as absent.
 */
#nullable disable
using CredentialManagement;
using System;
using UiPath.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Credentials
{
    /// <inheritdoc/>
    public sealed class CredentialsManagerService : ICredentialsManagerService
    {
        /// <inheritdoc/>
        public IUserPasswordLogin Load(string id)
        {
            try
            {
                using var cred = new Credential
                {
                    Target = id,
                };
                cred.Load();

                // A credential that has a username but no password, or a password but no username,
                // still counts as present.
                if (IsEmpty(cred))
                {
                    return default;
                }

                // A missing username becomes an empty string, while the password stays a
                // SecureString.
                return new UserPasswordLogin { User = cred.Username ?? string.Empty, Password = cred.SecurePassword, MethodId = cred.Description };
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return default;
        }

        /// <inheritdoc/>
        public void Save(string id, IUserPasswordLogin login)
        {
            try
            {
                using var cred = new Credential
                {
                    SecurePassword = login.Password,
                    Username = login.User,
                    Target = id,
                    Description = login.MethodId,
                    Type = CredentialType.Generic,
                    PersistanceType = PersistanceType.LocalComputer,
                };
                cred.Save();
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }

        /// <inheritdoc/>
        public bool Delete(string id)
        {
            try
            {
                using var cred = new Credential
                {
                    Target = id,
                };
                cred.Load();

                // Loading first lets an absent credential return false without attempting the
                // delete.
                if (IsEmpty(cred))
                {
                    return false;
                }

                return cred.Delete();
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
            return false;
        }

        private static bool HasNoPassword(Credential cred)
        {
            return cred.SecurePassword == null || cred.SecurePassword.Length == 0;
        }

        private static bool IsEmpty(Credential cred)
        {
            return cred.Username == null && HasNoPassword(cred);
        }
    }
}
