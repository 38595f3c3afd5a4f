/*
 * Carries the settings for building one library: names, expression language, paths, queues of
 * activity requests, and flags that steer how expressions are compiled and written. Members marked
 * JsonIgnore are skipped when the request is serialized with Newtonsoft.Json. PathToClassNameEntry
 * pairs a workflow path with its namespace and class name.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using Newtonsoft.Json;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;

namespace UiPath.ActivityCompiler.CompilerV2
{
    internal sealed class GenerateLibraryRequest : IGenerateLibraryRequest
    {
        public string? LibraryName { get; set; }

        public bool CompileExpressions { get; set; }

        public string? ExpressionsLanguage { get; set; }

        /// <summary>
        /// Derived on every read, so "MyLib" gives "MyLib_Expressions". A null LibraryName
        /// interpolates as empty and gives "_Expressions".
        /// </summary>
        public string ExpressionsLibraryName => $"{LibraryName}_Expressions";

        public string? RootPath { get; set; }

        public string? RootNamespace { get; set; }

        public string? AssemblyVersion { get; set; }

        public string? OutputFolder { get; set; }

        /// <summary>
        /// Starts as an empty bag, so it is non-null unless a caller assigns null.
        /// </summary>
        public ConcurrentBag<ResourceDescription> AssemblyResources { get; set; } = new ConcurrentBag<ResourceDescription>();

        public Dictionary<string, PathToClassNameEntry>? PathsToClassNames { get; set; }

        /// <summary>
        /// Each request is wrapped in Lazy, so it is only created when it is dequeued and its Value
        /// is read; the concurrent queue lets several workers take items.
        /// </summary>
        public ConcurrentQueue<Lazy<GenerateActivityRequest>>? ActivitiesToCompile { get; set; }

        public ConcurrentQueue<Lazy<GenerateActivityRequest>>? CodedActivitiesToCompile { get; set; }

        public bool EmbedMapperFunction { get; set; }

        public bool InvokeWorkflowProcessing { get; set; }

        public bool UseImplicitAssemblyRefs { get; set; }

        public bool AddActivitiesMetadata { get; set; }

        public bool IsSplitCompilation { get; set; }

        public bool AddAssemblyHash { get; set; }

        public string? TemporarySourceFilesFolder { get; set; }

        /// <summary>
        /// True only when Bindings is non-null and contains at least one entry. It is computed, so
        /// it is left out of JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool GenerateBindings => Bindings?.Any() ?? false;

        [Newtonsoft.Json.JsonIgnore]
        public IReadOnlyCollection<WorkflowBindings>? Bindings { get; internal set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool GenerateSourcesForDebug { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool CompileLongStrigsToResources { get; set; }

        /// <summary>
        /// Consulted only in per-activity expression compilation: when true, each expressions
        /// assembly is written as soon as it is built instead of being added to the output list.
        /// </summary>
        public bool FlushAssembliesEagerly { get; set; }

        /// <summary>
        /// When true, every activity's expressions go into one assembly named
        /// ExpressionsLibraryName, and eager flushing is not used for them.
        /// </summary>
        public bool CompileAllExpressionsToSingleAssembly { get; set; }
    }

    /// <summary>
    /// Maps a workflow file relative path to generation attributes (namespace and class name).
    /// </summary>
    public sealed class PathToClassNameEntry(string classNamespace, string className) {
        public string ClassNamespace { get; } = classNamespace;
        public string ClassName { get; } = className;

        /// <summary>
        /// Optional and init-only; it is set only through an object initializer when the entry is
        /// created.
        /// </summary>
        public string? PackageRelativePath { get; init; }
    }
}
