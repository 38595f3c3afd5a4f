/*
 * Raised when a setup id cannot be found. The Serializable attribute and the private serialization
 * constructor let it be rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace UiPath.Studio.ProjectPackager.Packager.Models;

[Serializable]
public sealed class SetupIdNotFoundException : Exception
{
    public SetupIdNotFoundException()
    { }

    public SetupIdNotFoundException(string message)
        : base(message)
    { }

    public SetupIdNotFoundException(string message, Exception inner)
        : base(message, inner)
    { }
    private SetupIdNotFoundException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    { }
}
