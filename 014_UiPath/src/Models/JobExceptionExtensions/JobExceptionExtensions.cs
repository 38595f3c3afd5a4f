/*
 * Stores FaultedDetails in an exception's Data dictionary under the key "FaultedDetails" and reads
 * it back with a cast; an absent entry reads as null.
 */
using System;

namespace UiPath.Models.JobExceptionExtensions
{
    public static class JobExceptionExtensions
    {
        public static FaultedDetails GetFaultedDetails(this Exception error)
        {
            return (FaultedDetails) error.Data[nameof(FaultedDetails)];
        }

        public static void SetFaultedDetails(this Exception error, FaultedDetails info)
        {
            error.Data[nameof(FaultedDetails)] = info;
        }
    }
}
