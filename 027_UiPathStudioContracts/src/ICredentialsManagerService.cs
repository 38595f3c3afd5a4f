/*
 * Loads, saves and deletes user-password logins by string id.
 */
namespace UiPath.Studio.Contracts
{
    public interface ICredentialsManagerService
    {
        IUserPasswordLogin Load(string id);
        void Save(string id, IUserPasswordLogin login);
        bool Delete(string id);
    }
}
