// This file is internal to Studio

using System.Security;

namespace UiPath.Studio.Contracts
{
    public sealed class UserPasswordLogin : IUserPasswordLogin
    {
        public SecureString Password { get; set; }
        public string User { get; set; }
        public string MethodId { get; set; }

        /// <summary>
        /// A null other leaves this instance unchanged. The SecureString is shared by reference,
        /// not copied, so disposing it through either object affects both.
        /// </summary>
        public void CopyFrom(IUserPasswordLogin other)
        {
            if (other is null) return;
            this.User = other.User;
            this.Password = other.Password;
            this.MethodId = other.MethodId;
        }
    }
}
