/*
 * A login with user, method id and a SecureString password, copyable from another instance.
 */
using System.Security;

namespace UiPath.Studio.Contracts
{
    public interface IUserPasswordLogin : ILogin, ICopyFrom<IUserPasswordLogin>
    {
        SecureString Password { get; set; }
        string MethodId { get; set; }
        string User { get; set; }
    }
}
