using System.Collections.Generic;
using TelemetryClient.Contracts.Attributes;

namespace UiPath.Studio.Analytics.Operations
{
    /// <summary>One compilation of a project, with the packages it depends on.</summary>
    public class CompileAsync : StudioTelemetryOperation
    {
        public CompileAsync(string name = null) : base(name ?? nameof(CompileAsync))
        {
        }

        [TelemetryProperty]
        public IReadOnlyCollection<string> ProjectPackages { get; set; }
    }

    /// <summary>What a run of the activity compiler returned.</summary>
    public class CompilerV2Result : StudioTelemetryOperation
    {
        public CompilerV2Result(string name = null) : base(name ?? nameof(CompilerV2Result))
        {
        }

        [TelemetryProperty]
        public int ExitCode { get; set; }

        [TelemetryProperty]
        public string[] ErrorMessages { get; set; }
    }

    public class CompilerV3Result : CompilerV2Result
    {
        public CompilerV3Result(string name = null) : base(name ?? nameof(CompilerV3Result))
        {
        }
    }

    /// <summary>The namespaces a silent clean-up of the workflows removed.</summary>
    public class CleanupResult : StudioTelemetryOperation
    {
        public CleanupResult(string name = null) : base(name ?? nameof(CleanupResult))
        {
        }

        [TelemetryProperty]
        public string[] UnusedNamespaces { get; set; }
    }

    /// <summary>An operation over a number of files.</summary>
    public class MultipleFilesOperation : StudioTelemetryOperation
    {
        public MultipleFilesOperation(string name = null) : base(name ?? nameof(MultipleFilesOperation))
        {
        }

        [TelemetryProperty]
        public int FileCount { get; set; }
    }
}
