/*
 * Declares a sealed, serializable exception with the usual empty, message and message-plus-inner
 * constructors.
 */
using System;

namespace UiPath.Studio.ProjectPackager.Packager.Models
{
    [Serializable]
    public sealed class SigningException : Exception
    {
        public SigningException()
        {
        }

        public SigningException(string message)
            : base(message)
        {
        }

        public SigningException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// No constructor sets this, so it stays null unless assigned after construction.
        /// </summary>
        public string PackageId { get; set; }
    }
}
