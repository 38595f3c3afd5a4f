/*
 * Tags an exception with a flag stored in its Data dictionary and reads that flag back.
 */
using System;
using UiPath.Shared.Extensions;

namespace UiPath.Service.Api
{
    public static class ExceptionExtensions
    {
        private static string TelemetryFlagName = "SendErrorDetailsToTelemetry";
        public static Exception WithTelemetryFlag(this Exception error)
        {
            // Returns the same instance, so the call can be used inline in a throw.
            error.Data[TelemetryFlagName] = true;
            return error;
        }
        public static bool HasTelemetryFlag(this Exception error) =>
            error.Data.GetValueOrDefault<bool>(TelemetryFlagName);
    }
}
