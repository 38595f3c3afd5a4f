/*
 * Exception helpers. ThrowRecoverableIfKnown rethrows an IOException carrying the network-path
 * HResult as a RecoverableException with a localized message and the original as inner exception,
 * and returns normally for anything else. IsDiskFullException matches either disk-full HResult.
 * UnwrapAggregate unwraps only one level. UnwrapRemoteException returns its input unchanged.
 */
using System;
using System.IO;
using UiPath.Studio.App.LocalizationResources;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Exceptions;

public static class ExceptionExtensions
{
    public const int NETWORK_PATH_NOT_FOUND_ERROR = unchecked((int)0x80070035);
    public const int HR_ERROR_HANDLE_DISK_FULL = unchecked((int)0x80070027);
    public const int HR_ERROR_DISK_FULL = unchecked((int)0x80070070);

    public static void ThrowRecoverableIfKnown(this Exception ex)
    {
            switch (ex)
            {
                case IOException ioException when ioException.HResult == NETWORK_PATH_NOT_FOUND_ERROR:
                    throw new RecoverableException(ExceptionMessages.PathNotFoundError, null, ex);
            }
    }

    public static bool IsDiskFullException(this IOException ex)
    {
        return ex.HResult is HR_ERROR_HANDLE_DISK_FULL or HR_ERROR_DISK_FULL;
    }

    public static Exception UnwrapAggregate(this Exception exception)
    {
        if (exception is AggregateException aggregateException)
        {
            // InnerException is only the first inner exception, so the others in the aggregate are
            // dropped.
            exception = aggregateException.InnerException;
        }

        return exception;
    }

    public static Exception UnwrapRemoteException(this Exception exception)
    {
        return exception;
    }
}
