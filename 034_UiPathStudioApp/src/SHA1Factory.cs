/*
 * Returns a new SHA-1 hash object from the platform's default implementation; each call gives a
 * separate instance that the caller owns and disposes.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using UiPath.Studio.App;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using Newtonsoft.Json;
using static UiPath.Shared.ExceptionMethods;

namespace UiPath.Studio.App
{
    public static class SHA1Factory
    {
        public static SHA1 GenerateSha1()
        {
            //Creates the default implementation of the SHA1 algorithm.
            return SHA1.Create();
        }
    }
}
