/*
 * Constant names shared across the tracing code: the activity source name, the environment
 * variable names that carry trace context to child processes, span attribute keys, and tag keys
 * for garbage collector and process metrics. The metric tag keys state their unit in the suffix,
 * megabytes (mb) or milliseconds (ms).
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Configuration;

namespace UiPath.Packaging.E2ETracing;

public static class E2EConsts
{
    public const string ActivitySourceName = "UiPath.Packager.E2ETracing";
    /// <summary>
    /// Name of the child process environment variable that holds the parent trace id;
    /// AddTraceContext sets it.
    /// </summary>
    public const string EnvironmentTraceId = "TRACE_ID";
    /// <summary>
    /// Name of the environment variable that holds the parent span id, so a child process can
    /// attach its spans under the parent.
    /// </summary>
    public const string EnvironmentSpanId = "SPAN_ID";
    public const string JobKeyEnvironmentVariable = "JOB_KEY";

    public static class Attributes
    {
        public const string MainName = "MainName";
        public const string JobId = "JobId";
        public const string ProcessId = "ProcessId";
    }

    public static class GCTags
    {
        public const string GCNowIndex = "gc.now.index";
        public const string GCBeforeIndex = "gc.before.index";
        public const string GCGeneration =  "gc.generation";
        public const string GCConcurrent =  "gc.concurrent";
        public const string GCCompacted =  "gc.compacted";
        public const string GCHeapSize = "gc.heap.size.mb";
        public const string GCPromoted = "gc.promoted.mb";
        public const string GCPausedDelta = "gc.paused.delta.ms";
        public const string GCPausedTotal = "gc.paused.total.ms";
        public const string GCPausedPercentage = "gc.paused.percentage";
        public const string ProcessWorkingSet = "process.workingset.mb";
        public const string ProcessPrivate = "process.private.mb";
        public const string ProcessProcessorTime = "process.totalprocessor.ms";
    }
}
