/*
 * Event data carrying a single validity flag, which is true when no value is passed.
 */
using System;

namespace UiPath.Analyzer.Shared.Models
{
    public sealed class AnalyzerEventArgs : EventArgs
    {
        public bool IsValid;

        public AnalyzerEventArgs(bool isValid = true)
        {
            IsValid = isValid;
        }
    }
}
