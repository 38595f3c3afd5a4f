/*
 * Immutable user identity value compared on all five fields, and a wrapper that pairs a
 * UserInfoState with an optional user.
 */
using System;

namespace UiPath.Service.Api
{
    public readonly struct UserInfo : IEquatable<UserInfo>
    {
        /// <summary>
        /// Keeping the fields in one tuple lets GetHashCode reuse the tuple hash, which covers the
        /// same five fields that Equals compares.
        /// </summary>
        private readonly (string Id, string UserName, string EmailAddress, string FirstName, string LastName) _value;

        public string Id => _value.Id;
        public string UserName => _value.UserName;
        public string EmailAddress => _value.EmailAddress;
        public string FirstName => _value.FirstName;
        public string LastName => _value.LastName;

        /// <summary>
        /// id and userName are required and throw ArgumentNullException when null, while email and
        /// names may be null; default(UserInfo) skips this check and has a null Id.
        /// </summary>
        public UserInfo(string id, string userName, string emailAddress, string firstName, string lastName) =>
            _value = (id ?? throw new System.ArgumentNullException(nameof(id)), userName ?? throw new System.ArgumentNullException(nameof(userName)), emailAddress, firstName, lastName);

        /// <summary>
        /// String == is ordinal and case-sensitive, so user names that differ only in case are
        /// unequal.
        /// </summary>
        public bool Equals(UserInfo other) =>
            _value.Id == other._value.Id &&
            _value.UserName == other._value.UserName &&
            _value.EmailAddress == other._value.EmailAddress &&
            _value.FirstName == other._value.FirstName &&
            _value.LastName == other._value.LastName;

        public override bool Equals(object obj) => obj is UserInfo other && Equals(other);
        public override int GetHashCode() => _value.GetHashCode();
        public static bool operator ==(UserInfo a, UserInfo b) => a.Equals(b);
        public static bool operator !=(UserInfo a, UserInfo b) => !(a == b);
    }

    public sealed class UserInfoWrapper
    {
        public UserInfoState State { get; }
        public UserInfo? User { get; }

        public UserInfoWrapper(UserInfoState state, UserInfo? user = null)
        {
            State = state;
            User = user;
        }
    }
}
