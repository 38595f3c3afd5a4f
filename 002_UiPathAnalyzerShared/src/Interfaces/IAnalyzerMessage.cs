/*
 * Declares a message whose error severity is a settable trace level.
 */
using System.Diagnostics;

namespace UiPath.Analyzer.Shared.Interfaces;
public interface IAnalyzerMessage
{
    TraceLevel ErrorSeverity { get; set; }
}
