/*
 * Reads and writes a user name and password pair in the Windows credential store through the
 * CredentialManagement library, with the id as the credential target. Both methods trace and
 * swallow every exception, so a failed Load returns null and a failed Save gives the caller no
 * sign.
 */
using System;

using UiPath.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Services
{
    public class CredentialsManagerService : ICredentialsManagerService
    {
        public IUserPasswordLogin Load(string id)
        {
            try
            {
                using (var cred = new CredentialManagement.Credential())
                {
                    cred.Target = id;
                    cred.Load();
                    // The bool returned by Load isn't checked. A credential with a null user name
                    // and a null or empty password is treated as not found and yields null.
                    if (IsEmpty(cred))
                    {
                        return null;
                    }
                    return new UserPasswordLogin
                    {
                        User = cred.Username ?? string.Empty,
                        Password = cred.SecurePassword
                    };
                }
            }
            catch (Exception e)
            {
                e.Trace("Load");
            }
            return null;
        }

        public void Save(string id, IUserPasswordLogin login)
        {
            try
            {
                using (var cred = new CredentialManagement.Credential())
                {
                    cred.SecurePassword = login.Password;
                    cred.Username = login.User;
                    cred.Target = id;
                    // Stored as a generic credential with local-computer persistence, under the
                    // same target that Load reads.
                    cred.Type = CredentialManagement.CredentialType.Generic;
                    cred.PersistanceType = CredentialManagement.PersistanceType.LocalComputer;
                    cred.Save();
                }
            }
            catch (Exception e)
            {
                e.Trace("Save");
            }
        }

        private static bool HasNoPassword(CredentialManagement.Credential cred) => cred.SecurePassword == null || cred.SecurePassword.Length == 0;
        private static bool IsEmpty(CredentialManagement.Credential cred) => cred.Username == null && HasNoPassword(cred);
    }
}
