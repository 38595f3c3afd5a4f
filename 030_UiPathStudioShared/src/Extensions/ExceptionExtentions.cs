/*
 * Turns an IOException whose HResult equals NETWORK_PATH_NOT_FOUND_ERROR into a
 * RecoverableException with a localized path-not-found message, keeping the original as the inner
 * exception. Any other exception returns without effect.
 */
using System;
using System.IO;

using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Extensions
{
    public static class ExceptionExtentions
    {
        private const int NETWORK_PATH_NOT_FOUND_ERROR = -2147024843;
        public static void ThrowRecoverableIfKnown(this Exception ex)
        {
            if (ex is IOException ioException)
            {
                if (ioException.HResult == NETWORK_PATH_NOT_FOUND_ERROR)
                {
                    throw new RecoverableException(LocalizationResources.strings.PathNotFoundError, exception: ex);
                }
            }
        }
    }
}
