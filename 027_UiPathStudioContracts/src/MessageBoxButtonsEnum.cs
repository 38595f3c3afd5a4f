/*
 * Uses flags with one bit per button, so Yes | No equals 6.
 */
using System;

namespace UiPath.Studio.Contracts
{
    [Flags]
    public enum MessageBoxButtonsEnum
    {
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8
    }
}
