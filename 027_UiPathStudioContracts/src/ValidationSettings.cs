/*
 * Serializable validation options. By default a run is cancellable, logs errors and uses
 * FocusErrors.WhenErrors, with every other flag off.
 */
using System;

namespace UiPath.Studio.Contracts
{
    [Serializable]
    public sealed class ValidationSettings
    {
        public bool IsCancellable { get; set; } = true;
        public bool IsHeavyValidation { get; set; }
        public bool LogErrors { get; set; } = true;
        public bool ValidateAllItems { get; set; }

        public bool RefreshProjectItems { get; set; }

        public bool ValidateOnlyTargetedFiles { get; set; }

        public FocusErrors FocusErrors { get; set; } = FocusErrors.WhenErrors;
    }
}
