/*
 * Treats a RetCode as success when it lies in the inclusive numeric range from Success to
 * VersionMismatch; any other value counts as an error.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.ExtensionControl.Portable
{
    internal static class RetCodeExtensions
    {
        public static bool IsSuccess(this RetCode code) => RetCode.Success <= code && code <= RetCode.VersionMismatch;

        public static bool IsError(this RetCode code) => !code.IsSuccess();
    }
}
