/*
 * Compiles parsed workflow activities into .NET assemblies with Roslyn. ParseActivities drains the
 * request's XAML and coded activity queues on parallel workers. Each worker builds syntax trees
 * through pooled ActivityFactory objects and a Hook callback that rewrites InArgument expressions,
 * invoke-workflow activities and placeholders. It then registers icon, metadata and bindings
 * resources on the request and recomputes the compile references. Compile builds one library, plus
 * a ".ViewModels" library that references it when view models are present; SplitCompile builds one
 * assembly per activity plus a mapper assembly. Both compile expressions through
 * ExpressionsCompiler first, and the resources and references gathered while parsing feed these
 * later steps.
 */
using System.Activities;
using System.Activities.Debugger;
using System.Activities.Expressions;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Xaml;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CSharp.Activities;
using Microsoft.VisualBasic.Activities;
using Newtonsoft.Json;
using ReflectionMagic;
using UiPath.ActivitiesMetadata;
using UiPath.ActivityCompiler.Bindings;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.ActivityCompiler.Logging;
using UiPath.ActivityCompiler.Properties;
using UiPath.ActivityCompiler.Utils;
using UiPath.Packaging.E2ETracing;
using UiPath.Shared;
using UiPath.Studio.ActivitiesInformation;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Utils;

namespace UiPath.ActivityCompiler.CompilerV2;

internal sealed class LibraryFactory
{
    /// <summary>
    /// Shared by every instance and thread, and advanced only through Interlocked in
    /// GenerateInvokeWorkflowMethodName, so generated invoke-workflow method names stay unique
    /// across the whole process.
    /// </summary>
    private static int _invokeWorkflowCounter = 0;

    private readonly GenerateLibraryRequest _generateLibraryRequest;
    private readonly ExpressionsCompiler _expressionsCompiler;
    /// <summary>
    /// Collects the assemblies that activity factories report while parsing. HasViewModelsSupport
    /// and UpdateCompileReferences read it later.
    /// </summary>
    private readonly ILibraryFactoryAssemblyRepository _dependenciesRepo = new LibraryFactoryAssemblyRepository(null);
    /// <summary>
    /// Holds emptied per-context InArgument caches, keyed by (expression identifier, InArgument
    /// type). ReuseContext returns caches here and Hook takes them back, so a recycled context does
    /// not allocate a new dictionary.
    /// </summary>
    private readonly ConcurrentBag<ConcurrentDictionary<(string, Type), ObjectCreationExpressionSyntax>> _inArgumentsCachePool = new();
    /// <summary>
    /// Empty by default. Set either by the first constructor or by UpdateCompileReferences; the
    /// latter replaces it whenever implicit assembly references are enabled.
    /// </summary>
    private IEnumerable<MetadataReference> _compileReferences = new List<MetadataReference>();
    private readonly IReadOnlyCollection<WorkflowBindings> _bindings = Array.Empty<WorkflowBindings>();

    /// <summary>
    /// Used when the caller already knows the metadata references. The dependency repository stays
    /// empty and no bindings are set.
    /// </summary>
    public LibraryFactory(GenerateLibraryRequest generateLibraryRequest, IEnumerable<MetadataReference> compileReferences) : this(generateLibraryRequest)
    {
        _compileReferences = compileReferences;
    }

    /// <summary>
    /// Seeds the dependency repository with the fixed assemblies and System.Runtime, so implicit
    /// reference resolution includes them. Compile references stay empty until
    /// UpdateCompileReferences runs at the end of ParseActivities.
    /// </summary>
    public LibraryFactory(GenerateLibraryRequest generateLibraryRequest, IEnumerable<KeyValuePair<string, Assembly>> fixedDependencies, IReadOnlyCollection<WorkflowBindings> bindings) : this(generateLibraryRequest)
    {
        _dependenciesRepo.AddRange(fixedDependencies.Select(s => s.Value));
        _bindings = bindings;
        _dependenciesRepo.TryAdd(Assembly.Load(new AssemblyName("System.Runtime")));
    }

    private LibraryFactory(GenerateLibraryRequest generateLibraryRequest)
    {
        _generateLibraryRequest = generateLibraryRequest;
        _expressionsCompiler = new(generateLibraryRequest);
    }

    /// <summary>
    /// Builds a single library from all parsed activities and appends the results to compileOut.
    /// The main assembly is added first; a ".ViewModels" assembly follows only when view models
    /// apply.
    /// </summary>
    public void Compile(LoggingScope scope, IEnumerable<IParsedActivity> parsedActivities, ref List<CompiledAssemblyInfo> compileOut)
    {
        using var _ = E2ETracing.Tracer.TraceActivity();
        // View models apply only when the dependency set contains System.Activities.ViewModels and
        // at least one activity actually produced a ViewModelTree.
        var hasViewModelsSupport = HasViewModelsSupport() && parsedActivities.Any(p => p.ViewModelTree is not null);
        if (_generateLibraryRequest.GenerateSourcesForDebug)
            GenerateSourceFilesForDebug(parsedActivities, hasViewModelsSupport);
        // Expressions are compiled first, and their PE references are added, so the activity trees
        // can bind to the compiled expression types.
        var expressionsAssembly = _expressionsCompiler.CompileExpressions(parsedActivities, _compileReferences, scope, ref compileOut);
        var expressionsPERefs = expressionsAssembly.GetCompiledExpressionsPERefs();
        var assemblyCompileRefs = _compileReferences.Concat(expressionsPERefs);
        // Each tree is tagged with its workflow's relative path, so compiler diagnostics name that
        // file.
        var compilerTrees = parsedActivities.Select(p => p.ActivityTree.WithFilePath(p.RelativePath));
        // The file-path mapper is compiled into this same library here, whereas SplitCompile
        // builds it as a separate assembly.
        if (_generateLibraryRequest.EmbedMapperFunction)
        {
            compilerTrees = compilerTrees.Concat(new List<SyntaxTree>{ GenerateMapperActivity().ActivityTree });
        }

        var activitiesTrees = compilerTrees.Concat(
            new List<SyntaxTree>
            {
                AssemblyInfoFactory.GenerateAssemblyInfoSyntaxTree(_generateLibraryRequest.AssemblyVersion, "C#", null)
            }
        );
        // With view models, the main assembly gets only each activity's own resources, and the
        // request-level resources move to the ViewModels assembly below. Without view models, the
        // main assembly gets the union of both.
        BuildLibrary(scope, compileOut, activitiesTrees, assemblyCompileRefs, _generateLibraryRequest.LibraryName, GetAssemblyResources(hasViewModelsSupport, parsedActivities));
        if (!hasViewModelsSupport)
            return; //If we have view models, they are used for creating design data

        // The last entry is the assembly BuildLibrary just added. Its stream is rewound because
        // ModuleMetadata reads from the current position.
        var compiledActivitiesAssembly = compileOut.Last().AssemblyStream;
        compiledActivitiesAssembly.Position = 0;
        var assemblyReference = AssemblyMetadata.Create(ModuleMetadata.CreateFromStream(compiledActivitiesAssembly)).GetReference();
        // The view-model compilation references the freshly built activities assembly in memory,
        // not a file on disk.
        assemblyCompileRefs = assemblyCompileRefs.Concat(new[] { assemblyReference });
        var viewModelTrees = parsedActivities.Where(p => p.ViewModelTree is not null)
            .Select(p => p.ViewModelTree.WithFilePath(p.RelativePath))
            .Concat(
                               new List<SyntaxTree>
                               {
                                   AssemblyInfoFactory.GenerateAssemblyInfoSyntaxTree(_generateLibraryRequest.AssemblyVersion, "C#", null)
                               }
            );
        // The integration-service and design-extension templates are added only when at least one
        // workflow declares a binding.
        if (_bindings is not null && _bindings.SelectMany(b => b.Bindings).Any())
            viewModelTrees = viewModelTrees.Concat(new[]
            {
                GenerateIntegrationServiceTree(_generateLibraryRequest.RootNamespace),
                GenerateDesignExtensions(_generateLibraryRequest.RootNamespace)
            });
        // This assembly is named after the library with a ".ViewModels" suffix and carries the
        // request-level resources, including the metadata, icon and bindings resources added while
        // parsing.
        BuildLibrary(scope, compileOut, viewModelTrees, assemblyCompileRefs, _generateLibraryRequest.LibraryName + ".ViewModels", _generateLibraryRequest.AssemblyResources);
    }

    /// <summary>
    /// Builds one assembly per activity on parallel threads, plus a separate mapper assembly. When
    /// FlushAssembliesEagerly is set, each assembly is written as soon as it is built and only its
    /// path is reported in eagerlyFlushedAssemblies. Otherwise the built assemblies are appended to
    /// compileOut.
    /// </summary>
    public void SplitCompile(LoggingScope scope, IEnumerable<IParsedActivity> parsedActivities, ref List<CompiledAssemblyInfo> compileOut, out IEnumerable<string> eagerlyFlushedAssemblies)
    {
        var expressionsAssembly = _expressionsCompiler.CompileExpressions(parsedActivities, _compileReferences, scope, ref compileOut);
        var expressionsPERefs = expressionsAssembly.GetCompiledExpressionsPERefs();
        // A concurrent bag because the Parallel.ForEach body adds to it from several threads. Its
        // enumeration order is unspecified, so activities do not reach compileOut in input order.
        ConcurrentBag<CompiledAssemblyInfo> compiledActivities = [];

        var eagerlyFlushedAssembliesBag = new ConcurrentBag<string>();
        // Expression assemblies are reported as flushed only in eager mode.
        if (_generateLibraryRequest.FlushAssembliesEagerly)
        {
            foreach (var flushedAssemblyPath in expressionsAssembly.GetAssemblyFilePaths())
            {
                eagerlyFlushedAssembliesBag.Add(flushedAssemblyPath);
            }
        }

        // The loop index is zero-based; it is passed as index + 1 so progress reads "1 of N".
        Parallel.ForEach(parsedActivities, (activity, _, index) =>
        {
            CompiledAssemblyInfo? compiledActivityAssembly = null;
            // The compile runs inside the logging wrapper, with the total count and the activity
            // path for progress reporting. The assembly is captured through the closure variable.
            LoggingManager.ExecuteActivityCompiler(scope, _ =>
            {
                var packageActivityName = activity.OutputAssemblyName;
                var outputAssemblyFilePath = Path.Combine(_generateLibraryRequest.OutputFolder, $"{packageActivityName}.dll");
                var outputAssemblyStream  = CompileActivity(scope, activity, expressionsPERefs);
                compiledActivityAssembly = new CompiledAssemblyInfo(outputAssemblyFilePath, outputAssemblyStream);
            }, parsedActivities.Count(), activity.RelativePath, (int)index + 1);

            // Eager mode writes the assembly immediately, so its stream need not stay in memory
            // until every activity is done.
            if (_generateLibraryRequest.FlushAssembliesEagerly)
            {
                Compiler.ExecuteCompilerAssemblyWriter(scope, compiledActivityAssembly!);
                eagerlyFlushedAssembliesBag.Add(compiledActivityAssembly!.AssemblyFilePath);
            }
            else
                compiledActivities.Add(compiledActivityAssembly!);
        });

        // The mapper is built after all activity assemblies, in both modes.
        var mapperAssemblyFilePath = GenerateMapper(scope, ref compileOut);
        
        if(_generateLibraryRequest.FlushAssembliesEagerly)
        {
            eagerlyFlushedAssembliesBag.Add(mapperAssemblyFilePath);
            eagerlyFlushedAssemblies = eagerlyFlushedAssembliesBag.ToArray();
        }
        else
        {
            // In this branch the mapper was already added to compileOut by GenerateMapper, so it
            // comes before the activity assemblies.
            compileOut.AddRange(compiledActivities);
            eagerlyFlushedAssemblies = Enumerable.Empty<string>();
        }
    }

    /// <summary>
    /// Wraps the generated file-path-to-activity mapping tree as a ParsedActivity. A null library
    /// name becomes an empty output name, which yields ".dll" in GenerateMapperInternal.
    /// </summary>
    private ParsedActivity GenerateMapperActivity()
    {
        FilePathToActivityMapper fpmapper = new(_generateLibraryRequest);
        var syntax = fpmapper.GenerateMapFilePathToActivity();
        var mapperActivity = new ParsedActivity()
        {
            ActivityTree = syntax,
            OutputAssemblyName = _generateLibraryRequest.LibraryName ?? string.Empty
        };
        return mapperActivity;
    }

    /// <summary>
    /// Parses every queued activity request into an IParsedActivity. Factories, contexts and
    /// context lists are pooled locally and recycled after each request. Once all workers finish,
    /// resources are registered and compile references recomputed, so this must run before Compile
    /// or SplitCompile.
    /// </summary>
    internal IEnumerable<IParsedActivity> ParseActivities()
    {
        using (E2ETracing.Tracer.TraceActivity())
        {
            //use to store the result
            var parsedActivitiesBag = new ConcurrentBag<IParsedActivity>();
            var activityFactoryPool = new ConcurrentBag<ActivityFactory>();
            var contextPool = new ConcurrentBag<ObjectFactoryContext>();
            var contextListPool = new ConcurrentBag<List<ObjectFactoryContext>>();
            // Maps each factory to the context list of the request it is currently handling. The
            // factory's context callback looks the list up here at call time.
            var factoryContextLists = new ConcurrentDictionary<ActivityFactory, List<ObjectFactoryContext>>();
            
            // Runs before any parsing, so the changed caching options apply to every activity
            // processed afterwards.
            DisableValidationBeforeTextExpressionsParse();

            // Uses one worker fewer than the processor count, but at least one; for example, 8
            // processors give 7 workers. Each worker dequeues until the shared queue is empty, so
            // each request is parsed by exactly one worker. XAML requests are drained before coded
            // ones.
            Parallel.For(0,
                Math.Max(1, Environment.ProcessorCount - 1),
                _ =>
                {
                    while (_generateLibraryRequest.ActivitiesToCompile.TryDequeue(out var request))
                    {
                        // The path is read before parsing so that the error message can name the
                        // failing workflow.
                        var activityName = request.Value?.RelativePath;
                        try
                        {
                            ParseForRequest(request);
                        }
                        catch (Exception ex)
                        {
                            // Any failure aborts the whole parallel loop. The original exception
                            // is kept as the inner exception.
                            throw new UiPathLocalizedException(string.Format(Resources.LoggingHelper_ExecuteDocumentCompiler_Failed, activityName, ex.Message), ex);
                        }
                    }
                    
                    while (_generateLibraryRequest.CodedActivitiesToCompile.TryDequeue(out var request))
                    {
                        var activityName = request.Value?.RelativePath;
                        try
                        {
                            // Coded activities are flagged so they skip the XAML hash.
                            ParseForRequest(request, true);
                        }
                        catch (Exception ex)
                        {
                            throw new UiPathLocalizedException(string.Format(Resources.LoggingHelper_ExecuteDocumentCompiler_Failed, activityName, ex.Message), ex);
                        }
                    }
                });

            // These steps run only after Parallel.For returns, so they see every parsed activity
            // and every assembly reported by the factories.
            AddActivitiesIconsResources(parsedActivitiesBag);
            AddActivitiesJsonResource(parsedActivitiesBag, _generateLibraryRequest.LibraryName);
            AddActivitiesBindingsJsonResource(parsedActivitiesBag);
            UpdateCompileReferences();
            return parsedActivitiesBag;

            // Takes a pooled context or makes a new one, and records it in the request's list so
            // that ReuseContext can clear and recycle it later.
            ObjectFactoryContext AddContext(List<ObjectFactoryContext> contextList)
            {
                var factoryContext = contextPool.TryTake(out var pooledContext) ? pooledContext : new ObjectFactoryContext();
                contextList.Add(factoryContext);
                return factoryContext;
            }
            
            ActivityFactory NewActivityFactory()
            {
                ActivityFactory? newFactory = null;
                // The lambda captures the newFactory variable, which holds the instance by the
                // time the factory calls it. It then resolves the factory's current context list
                // on each call, so the list can change between requests.
                newFactory = new ActivityFactory(() => AddContext(factoryContextLists[newFactory!]), _bindings);
                return newFactory;
            }

            void ParseForRequest(Lazy<GenerateActivityRequest?> request, bool isCodedActivity = false)
            {
                var contextList = contextListPool.TryTake(out var list) ? list : [];
                var activityFactory = activityFactoryPool.TryTake(out var factory) ? factory : NewActivityFactory();
                // The list is bound before building, so that every context created during the
                // build lands in it.
                factoryContextLists[activityFactory] = contextList;
                var activityRequest = request.Value!;
                // Hook gets the absolute path, which is the key PathsToClassNames uses to find the
                // calling workflow's class.
                var activity = ParseActivityBasedOnBindingsEnablement(activityFactory, activityRequest, (@object, factoryContext) =>
                    Hook(activityRequest.AbsolutePath, @object, factoryContext, _generateLibraryRequest.InvokeWorkflowProcessing));
                activity.OutputAssemblyName = AssemblyNamingUtils.GetActivityAssemblyShortName(_generateLibraryRequest.LibraryName, request.Value.RelativePath);
                // Only XAML activities get a hash, and only when AddAssemblyHash is set.
                // CompileActivity embeds the hash in the assembly info.
                if (!isCodedActivity && _generateLibraryRequest.AddAssemblyHash)
                {
                    activity.XamlHash = CompilerUtils.GetXamlHash(activityRequest.AbsolutePath);
                }
                parsedActivitiesBag.Add(activity);
                // The factory's assemblies are collected before ReuseContext clears the factory.
                UpdateDependenciesFromActivityFactory(activityFactory);
                
                ReuseContext(activityFactoryPool, contextPool, contextListPool, contextList, activityFactory);
            }
        }
    }

    /// <summary>
    /// Takes the bindings-aware build only when bindings generation is on and this workflow has at
    /// least one binding; otherwise it takes the plain build.
    /// </summary>
    private ParsedActivity ParseActivityBasedOnBindingsEnablement(ActivityFactory activityFactory, GenerateActivityRequest activityRequest, ObjectFactory.Hook hookFunc)
    {
        if (_generateLibraryRequest.GenerateBindings && activityRequest.Bindings.Any())
            return activityFactory.BuildWithBindings(_generateLibraryRequest, activityRequest, hookFunc);
        return activityFactory.Build(_generateLibraryRequest, activityRequest, hookFunc);
    }

    private void AddActivitiesJsonResource(
        ConcurrentBag<IParsedActivity> parsedActivities, string? libraryName)
    {
        if (!_generateLibraryRequest.AddActivitiesMetadata)
            return;

        // Activities without metadata are dropped. For a library named "MyLib", the registration
        // type becomes "MyLib.Internals.MyLibApiRegistration".
        ActivitiesAssemblyInformation activitiesInfo = new()
        {
            Activities = parsedActivities.Select(a => a.Metadata).Where(a => a != null).ToList()!,
            DesignerRegistrationType = $"{libraryName}.Internals.{libraryName}ApiRegistration"
        };

        AddJsonFile(activitiesInfo);
        return;

        void AddJsonFile(ActivitiesAssemblyInformation activitiesInfo)
        {
            var jsonFilePath = _generateLibraryRequest.LibraryName + ".Resources.ActivitiesMetadata.json";

            // The JSON is produced lazily, when the resource data is requested during emit. Null
            // properties are omitted from the output.
            Func<MemoryStream> AssemblyInformationJsonFileSerializer()
            {
                return () =>
                {
                    string jsonString = JsonConvert.SerializeObject(activitiesInfo, Formatting.Indented, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    return new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                };
            }

            // Added as a non-public manifest resource. GetAssemblyResources later includes this
            // request-level list.
            _generateLibraryRequest.AssemblyResources.Add(new ResourceDescription(
                jsonFilePath,
                AssemblyInformationJsonFileSerializer(),
                false));
        }
    }

    /// <summary>
    /// Adds the generated bindings metadata as a resource only when bindings generation is enabled.
    /// </summary>
    private void AddActivitiesBindingsJsonResource(ConcurrentBag<IParsedActivity> activities)
    {
        if (!_generateLibraryRequest.GenerateBindings)
            return;

        var bindingsMetadataGenerator = new BindingsMetadataGenerator(_bindings);
        var bindingsMetadataResource = bindingsMetadataGenerator.Generate(activities.ToArray());
        _generateLibraryRequest.AssemblyResources.Add(bindingsMetadataResource);
    }

    private void AddActivitiesIconsResources(ConcurrentBag<IParsedActivity> activities)
    {
        if (!_generateLibraryRequest.AddActivitiesMetadata)
            return;

        foreach (var activity in activities)
        {
            AddIconFile(activity);
        }

        return;

        void AddIconFile(IParsedActivity activity)
        {
            try
            {
                // Activities without an icon key contribute no resource.
                if (string.IsNullOrEmpty(activity.Metadata?.IconKey))
                {
                    return;
                }

                // The icon key is resolved relative to the project root.
                var iconPath = Path.Combine(_generateLibraryRequest.RootPath, activity.Metadata.IconKey);
                // The file is read only when the resource is emitted, so a missing icon surfaces
                // at compile time, not in this catch block.
                Func<MemoryStream> IconFileLoader()
                {
                    return () =>
                    {
                        var iconBuffer = File.ReadAllBytes(iconPath);
                        return new MemoryStream(iconBuffer);
                    };
                }

                // Resource name pattern: "<LibraryName>.Resources.Icons.<key>", with the key as
                // transformed by PackageIconUtils.
                var iconResourcePath = _generateLibraryRequest.LibraryName + ".Resources.Icons." +  PackageIconUtils.GetIconKey(activity.Metadata.IconKey);

                _generateLibraryRequest.AssemblyResources.Add(new ResourceDescription(
                    iconResourcePath,
                    IconFileLoader(),
                    false)
                );
            }
            catch (Exception ex)
            {
                // Failures are only traced, so one bad icon does not stop the remaining ones.
                Trace.TraceError($"{nameof(AddIconFile)}{ex}, HResult {ex.HResult}");
            }
        }
    }

    /// <summary>
    /// Returns one request's objects to the pools. Each context is cleared and pooled. Its
    /// InArgument cache is removed from the shared cache, emptied and pooled for Hook. The list and
    /// the factory are cleared and pooled last.
    /// </summary>
    private void ReuseContext(ConcurrentBag<ActivityFactory> activityFactoryPool, 
        ConcurrentBag<ObjectFactoryContext> contextPool,
        ConcurrentBag<List<ObjectFactoryContext>> contextListPool,
        List<ObjectFactoryContext> contextList,
        ActivityFactory activityFactory)
    {
        foreach (var context in contextList)
        {
            context.ClearContext();
            contextPool.Add(context);
            if (LibraryFactoryCache.InArgumentsCache.TryRemove(context, out var inArgumentsCache))
            {
                inArgumentsCache.Clear();
                _inArgumentsCachePool.Add(inArgumentsCache);
            }
        }

        contextList.Clear();
        contextListPool.Add(contextList);

        activityFactory.Clear();
        activityFactoryPool.Add(activityFactory);
    }

    /// <summary>
    /// Compiles a single activity into its own in-memory assembly, named by its OutputAssemblyName.
    /// The assembly gets its syntax tree, an assembly info tree carrying the XAML hash, and only
    /// that activity's own resource.
    /// </summary>
    private MemoryStream CompileActivity(LoggingScope scope, IParsedActivity activity, IEnumerable<PortableExecutableReference> expressionsPERefs)
    {
        var compiler = CompilerService.GetCompilerFor("C#");
        var trees = new List<SyntaxTree>
        {
            activity.ActivityTree.WithFilePath(activity.RelativePath),
            AssemblyInfoFactory.GenerateAssemblyInfoSyntaxTree(_generateLibraryRequest.AssemblyVersion, "C#", activity.XamlHash)
        };
        var activityCompileRefs = _compileReferences.Concat(expressionsPERefs);
        var compilation = compiler.GetCompilation(activity.OutputAssemblyName, trees, activityCompileRefs);
        MemoryStream assemblyStream = new();
        compiler.Emit(assemblyStream, compilation, GetResourceDescriptions(new[] { activity }), scope);
        return assemblyStream;
    }

    /// <summary>
    /// Builds the mapper assembly. It either writes the assembly immediately (eager mode) or queues
    /// it in compileOut.
    /// </summary>
    internal string GenerateMapper(LoggingScope scope, ref List<CompiledAssemblyInfo> compileOut)
    {
        using var _ = E2ETracing.Tracer.TraceActivity();
        var compiledAssemblyInfo = GenerateMapperInternal(scope);
        if (_generateLibraryRequest.FlushAssembliesEagerly)
        {
            Compiler.ExecuteCompilerAssemblyWriter(scope, compiledAssemblyInfo);
        }
        else
        {
            compileOut.Add(compiledAssemblyInfo);
        }
        
        // Always return the FilePath, as is the responsibility of the call stack to use it wisely
        return compiledAssemblyInfo.AssemblyFilePath;
    }

    /// <summary>
    /// Compiles the mapper into "&lt;OutputFolder&gt;/&lt;LibraryName&gt;.dll".
    /// </summary>
    private CompiledAssemblyInfo GenerateMapperInternal(LoggingScope scope)
    {
        var mapperActivity = GenerateMapperActivity();
        var outputAssemblyFilePath = Path.Combine(_generateLibraryRequest.OutputFolder,
            mapperActivity.OutputAssemblyName + ".dll");
        // Covers a mapper built when no references exist yet. UpdateCompileReferences still does
        // nothing unless implicit references are enabled.
        if (!_compileReferences.Any())
        {
            UpdateCompileReferences();
        }

        // The mapper needs no compiled-expression references.
        var mapperAssemblyStream = CompileActivity(scope, mapperActivity, Enumerable.Empty<PortableExecutableReference>());
        return new CompiledAssemblyInfo(outputAssemblyFilePath, mapperAssemblyStream);
    }

    /// <summary>
    /// Writes each activity tree, and its view-model tree when present, as normalized C# text into
    /// the output folder. The files are named "&lt;OutputAssemblyName&gt;.txt" and
    /// "&lt;OutputAssemblyName&gt;_VM.txt".
    /// </summary>
    private void GenerateSourceFilesForDebug(IEnumerable<IParsedActivity> parsedActivities,
                                   bool hasViewModelsSupport)
    {
        E2ETracing.Tracer.TraceActivity(_ =>
        {
            foreach (var activity in parsedActivities)
            {
                WriteTree(activity.ActivityTree, $"{activity.OutputAssemblyName}.txt");

                if (hasViewModelsSupport && activity.ViewModelTree is not null)
                    WriteTree(activity.ViewModelTree, $"{activity.OutputAssemblyName}_VM.txt");
            }
        });

        void WriteTree(SyntaxTree tree, string filename)
        {
            // Normalizes with four-space indentation and CRLF line endings, so the output is
            // readable whatever the formatting of the generated tree.
            File.WriteAllText(Path.Combine(_generateLibraryRequest.OutputFolder, filename),
                tree.GetRoot().NormalizeWhitespace("    ", "\r\n").ToFullString());
        }
    }

    private static SyntaxTree GenerateDesignExtensions(string libraryName)
    {
        return CSharpSyntaxTree.ParseText(
            UiPath.Shared.AssemblyUtils.GetEmbeddedResourceAsString(Assembly.GetExecutingAssembly(),
                "ViewModelDesignExtensions.txt").Replace("@libraryName", libraryName));
    }

    /// <summary>
    /// Same approach as GenerateDesignExtensions, using the embedded integration-service template.
    /// </summary>
    private static SyntaxTree GenerateIntegrationServiceTree(string libraryName)
    {
        return CSharpSyntaxTree.ParseText(UiPath.Shared.AssemblyUtils.GetEmbeddedResourceAsString(
            Assembly.GetExecutingAssembly(),
            "IntegrationService.txt").Replace("@libraryName", libraryName));
    }

    /// <summary>
    /// Compiles the trees into one in-memory assembly and appends it to compileOut under
    /// "&lt;OutputFolder&gt;/&lt;libraryName&gt;.dll". Compile relies on this entry being last and
    /// rewinds its stream before reading it.
    /// </summary>
    private void BuildLibrary(LoggingScope scope, List<CompiledAssemblyInfo> compileOut,
        IEnumerable<SyntaxTree> activitiesTrees, IEnumerable<MetadataReference> compileRefs, string libraryName, IEnumerable<ResourceDescription> assemblyResources)
    {
        E2ETracing.Tracer.TraceActivity(_ =>
        {
            var compiler = CompilerService.GetCompilerFor("C#");
            var compilation = compiler.GetCompilation(libraryName, activitiesTrees, compileRefs);
            MemoryStream assemblyStream = new();
            compiler.Emit(assemblyStream, compilation, assemblyResources, scope);

            //Generate output file path
            var outputAssemblyFilePath = Path.Combine(_generateLibraryRequest.OutputFolder, $"{libraryName}.dll");
            compileOut.Add(new CompiledAssemblyInfo(outputAssemblyFilePath, assemblyStream));
        });
    }

    /// <summary>
    /// The trailing comma in the prefix matches the exact simple name, so an assembly named, say,
    /// System.Activities.ViewModels.Extra does not count.
    /// </summary>
    private bool HasViewModelsSupport()
    {
        return _dependenciesRepo.GetAssemblies().Any(a => a.FullName.StartsWith("System.Activities.ViewModels,"));
    }

    /// <summary>
    /// Object-factory callback that substitutes syntax for certain objects and returns null for all
    /// others. It handles three cases: InArgument&lt;T&gt; holding a VB or C# value,
    /// invoke-workflow activities, and placeholders.
    /// </summary>
    private ExpressionSyntax? Hook(string path, object @object, ObjectFactoryContext context, bool invokeWorkflowProcessing)
    {
        var type = @object.GetType();

        // Handles only InArgument<T> whose expression is a generic VisualBasicValue or
        // CSharpValue.
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(InArgument<>))
        {
            var expression = (System.Activities.Activity?)@object.AsDynamic().Expression;
            if (expression?.GetType() is { IsGenericType: true } expressionType &&
                new[] { typeof(VisualBasicValue<>), typeof(CSharpValue<>) }.Any(t =>
                    t == expressionType.GetGenericTypeDefinition()))
            {
                string expressionText = (string)expression.AsDynamic().ExpressionText;
                if (expressionText.Contains(CompilerConstants.ProjectPathFullName))
                {
                    // Turning this off on the shared ExpressionsCompiler affects the whole
                    // compile, not just this expression.
                    _expressionsCompiler.EnableCurrentDirectoryResolver = false;
                    expression.AsDynamic().ExpressionText = expressionText.Replace(CompilerConstants.ProjectPathFullName, CompilerUtils.GenerateProjectPathConstantReplacement(_generateLibraryRequest));
                    //Trigger a new search once, since we cleared the project path full name from the expression
                    return Hook(path, @object, context, invokeWorkflowProcessing);
                }
                // T of InArgument<T>, or object if none is found.
                var expectedType = type.GenericTypeArguments.FirstOrDefault() ?? typeof(object);
                // Texts reused with a different type get trailing spaces. For example, "x" first
                // used as string stays "x", but later used as int becomes "x ", so each typed use
                // stays distinct.
                var paddingWidth = GetPaddingWidth(expressionText, expectedType, context);
                if (paddingWidth > 0)
                {
                    expressionText = UpdateExpressionText(expressionText, paddingWidth);
                    expression.AsDynamic().ExpressionText = expressionText;
                }
                // The factory turns the text into an identifier. Its value, together with the
                // InArgument type, is the key in the per-context cache.
                IdentifierNameSyntax expressionTextName = (IdentifierNameSyntax) ((SyntaxNode) ObjectFactory.GetFactorySyntax(expressionText, context)).SyntaxTree.GetRoot();
                // Per context, each (identifier, type) pair gets one shared node of the form new
                // InArgument<T>(expression: new CSharpValue<T>(identifier)), or the VB equivalent.
                // The cache dictionary comes from the pool when one is available.
                return LibraryFactoryCache.InArgumentsCache.GetOrAdd(context, _ => _inArgumentsCachePool.TryTake(out var cache) ? cache : new()).GetOrAdd((expressionTextName.Identifier.ValueText, type), (newInArgument) =>
                {
                    var (expressionName, inArgumentType) = newInArgument;
                    var expressionCreation = SyntaxFactory.ObjectCreationExpression(ObjectFactory.GetGenericTypeName(expressionType, context.Assemblies),
                            SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList(new ArgumentSyntax[]
                                { SyntaxFactory.Argument(ObjectFactoryCache.GetOrAdd(ObjectFactoryCache.IdentifiersCache, expressionName)) })),
                            null);
                    return SyntaxFactory.ObjectCreationExpression(ObjectFactory.GetGenericTypeName(inArgumentType, context.Assemblies),
                            SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList(new ArgumentSyntax[]
                                { SyntaxFactory.Argument(expressionCreation).WithNameColon(SyntaxFactory.NameColon(ObjectFactoryCache.GetOrAdd(ObjectFactoryCache.IdentifiersCache, "expression"))) })),
                            null);
                });
            }
        }
        else if (SpecialProcessing.IsSpecialType(type, SpecialProcessing.InvokeWorkflowFileTypeFullName))
        {
            // Invoke-workflow activities are inlined only when processing is enabled and the file
            // name is a literal. Otherwise they fall through to the library-name registration
            // below.
            if(invokeWorkflowProcessing && ((InArgument<string>)@object.AsDynamic().WorkflowFileName)?.Expression is Literal<string>)
            {
                InvokeWorkflowContext invokeWorkflowContext = new()
                {
                    ObjectFactoryContext = new()
                };
                // The indexer is keyed by the calling workflow's absolute path.
                PathToClassNameEntry? pathToClassNameEntry = _generateLibraryRequest.PathsToClassNames[path];
                var fromNamespace = pathToClassNameEntry.ClassNamespace;
                var fromInvokeWorkflowClassName = pathToClassNameEntry.ClassName;

                Literal<string>? workflowFileName = ((InArgument<string>)@object.AsDynamic().WorkflowFileName).Expression as Literal<string>;

                // The target is resolved against the project root and normalized to a full path,
                // to match the keys in PathsToClassNames.
                string toInvokeReplacedPath = Path.GetFullPath(Path.Combine(_generateLibraryRequest.RootPath, workflowFileName.Value));
                PathToClassNameEntry pathToClassNameEntryToInvoke = _generateLibraryRequest.PathsToClassNames[toInvokeReplacedPath];

                // arguments
                IDictionary arguments = (IDictionary)@object.AsDynamic().Arguments.RealObject;
                SeparatedSyntaxList<ExpressionSyntax> initializerExpressions = new();
                foreach (var argumentKey in arguments.Keys.OfType<string>())
                {
                    var arguemntValueSyntax = ObjectFactory.GetFactorySyntax(
                            arguments[argumentKey],
                            invokeWorkflowContext.ObjectFactoryContext,
                            (o, c) => Hook(path, o, c, invokeWorkflowProcessing),
                            propertiesAsAssignments: true
                    );
                    initializerExpressions = initializerExpressions.Add(SyntaxFactory.AssignmentExpression(
                                            SyntaxKind.SimpleAssignmentExpression,
                                            ObjectFactoryCache.GetOrAdd(ObjectFactoryCache.IdentifiersCache, argumentKey),
                                            arguemntValueSyntax));
                }
                var argumentsInitExpression = SyntaxFactory.InitializerExpression(
                            SyntaxKind.ObjectInitializerExpression,
                            initializerExpressions);

                // check if type already exists in file
                string fromInvokeFileName = GetNamespaceToInvokeGeneralCase(fromNamespace, pathToClassNameEntryToInvoke.ClassNamespace);
                // If the caller's class name equals the first segment of the qualifier, that
                // segment would bind to the class. Example: class "Proj" in namespace "Proj.Main"
                // invoking namespace "Proj.Sub" gives the qualifier "Proj.Sub"; the clash shortens
                // it to "Sub".
                if (string.Compare(fromInvokeWorkflowClassName, fromInvokeFileName?.Split(new[] { '.' }).FirstOrDefault(), StringComparison.CurrentCulture) == 0)
                {
                    // same name, use fully qualifed name
                    fromInvokeFileName = GetNamespaceToInvokeClashingCase(fromNamespace, pathToClassNameEntryToInvoke.ClassNamespace);
                }

                // case: fully qualified name or only class name
                string toInvokeFQ = string.IsNullOrEmpty(fromInvokeFileName) ? pathToClassNameEntryToInvoke.ClassName : $"{fromInvokeFileName}.{pathToClassNameEntryToInvoke.ClassName}";

                // instantiate new object
                invokeWorkflowContext.Name = GenerateInvokeWorkflowMethodName(pathToClassNameEntryToInvoke.ClassName);
                // The target class is instantiated with the argument initializer. This expression
                // is stored on the invoke context and not returned directly.
                invokeWorkflowContext.ExpressionSyntax =
                        SyntaxFactory.ObjectCreationExpression((TypeSyntax)ObjectFactory.GetQualifiedName(null, toInvokeFQ))
                        .WithInitializer(argumentsInitExpression);

                // add context to invoke workflow context list
                context.InvokeWorkflows.Add(invokeWorkflowContext);

                // The activity is replaced by a call to the generated method name. Its body comes
                // from the context recorded in InvokeWorkflows.
                return SyntaxFactory.InvocationExpression(ObjectFactory.GetQualifiedName(null, invokeWorkflowContext.Name));
            }

            // register library name, in case of a validation failure
            try
            {
                // Writing through AsDynamic throws MissingMemberException when the type lacks the
                // member; the catch below then ends this block.
                @object.AsDynamic().AssemblyName = _generateLibraryRequest.LibraryName;

                Literal<string>? workflowFileName = ((InArgument<string>)@object.AsDynamic().WorkflowFileName)?.Expression as Literal<string>;
                if (workflowFileName != null)
                {
                    var workflowFileNameValue = workflowFileName!.Value;
                    // Separators are normalized only when the mapper is embedded, presumably so
                    // the value matches the mapper's keys.
                    if (_generateLibraryRequest.EmbedMapperFunction 
                        && CompilerUtils.TryNormalizePathSeparators(workflowFileName.Value, out string? normalizedWorkflowFileNameValue))
                    {
                        workflowFileNameValue = normalizedWorkflowFileNameValue!;
                    }
                    // The file name is replaced by a fresh literal argument holding the possibly
                    // normalized value.
                    @object.AsDynamic().WorkflowFileName = InArgument<string>.FromValue(workflowFileNameValue);

                    // create input args
                    if (_generateLibraryRequest.GenerateBindings)
                    {
                        var parsingBindings = BindingUtils.GetBindingsForWorkflow(workflowFileNameValue, _bindings);
                        if (parsingBindings.Any())
                        {
                            var invokeArgs = GenerateInvokeArguments(parsingBindings);
                            var actualArgs = (Dictionary<string, Argument>) @object.AsDynamic().Arguments;
                            // Binding arguments are appended to the existing ones. ToDictionary
                            // throws if a generated name matches an existing argument key.
                            @object.AsDynamic().Arguments = actualArgs.Concat(invokeArgs).ToDictionary(pair => pair.Key, pair => pair.Value);
                        }
                    }
                }
            }
            catch (MissingMemberException)
            {
            }
        }

        // This is a separate if, so invoke-workflow objects that did not return above are checked
        // here too.
        if (SpecialProcessing.IsSpecialType(type, SpecialProcessing.PlaceholderTypeFullName))
        {
            var expressions = new List<ExpressionSyntax>();
            // The scope property is created only once per context; clearing the callback stops
            // later placeholders from repeating it.
            context.CreateScopeProperty?.Invoke(context);
            context.CreateScopeProperty = null;
            // Produces new InvokeAction { Action = Scope }.
            expressions.Add(SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                ObjectFactoryCache.GetOrAdd(ObjectFactoryCache.IdentifiersCache, "Action"), ObjectFactoryCache.GetOrAdd(ObjectFactoryCache.IdentifiersCache, "Scope")));
            return SyntaxFactory.ObjectCreationExpression(
                ObjectFactory.GetGenericTypeName(typeof(System.Activities.Statements.InvokeAction), context.Assemblies), null,
                SyntaxFactory.InitializerExpression(SyntaxKind.ObjectInitializerExpression, SyntaxFactory.SeparatedList(expressions)));
        }

        return null;
    }

    /// <summary>
    /// Adds one empty-string InArgument for each binding and for each sub-binding property, named
    /// by their generated names. A duplicate generated name makes Dictionary.Add throw.
    /// </summary>
    private static Dictionary<string, Argument> GenerateInvokeArguments(IEnumerable<Binding> bindings)
    {
        // Actually can only support string as val, conversions are made at run time.
        var args = new Dictionary<string, Argument>();
        foreach (var binding in bindings)
        {
            args.Add(binding.GeneratedName, new InArgument<string>(string.Empty));
            foreach (var bindingProperty in binding.SubBindings.SelectMany(b => b.Value))
            {
                args.Add(bindingProperty.Value.GeneratedName, new InArgument<string>(string.Empty));
            }
        }
        return args;
    }

    /// <summary>
    /// When implicit references are enabled, recomputes the compile references. It takes the
    /// collected assemblies plus their resolved references and skips any assembly without a file
    /// location. This overwrites references passed to the constructor.
    /// </summary>
    private void UpdateCompileReferences()
    {
        if (!_generateLibraryRequest.UseImplicitAssemblyRefs)
            return;

        // resolve references
        var resolvedRefs = _dependenciesRepo.GetAssemblies().ResolveReferencesAndLoad(CompilerService.ReflectionAssemblyResolver);
        var allReferences = _dependenciesRepo.Concat(resolvedRefs);
        // MetadataReference objects are shared through a process-wide cache and created lazily,
        // with the assembly's aliases applied.
        _compileReferences = [.. allReferences.Where(
            x => !string.IsNullOrEmpty(x.Location)).Select(x => LibraryFactoryCache.AssemblyReferenceCache.GetOrAdd(x,
                newAssembly => new(() =>
                MetadataReference.CreateFromFile(newAssembly.Location).WithAliases(AssemblyAlias.GetAliases(newAssembly)))).Value)];
    }

    /// <summary>
    /// Gated by the same flag as UpdateCompileReferences, since the collected assemblies are only
    /// used there.
    /// </summary>
    private void UpdateDependenciesFromActivityFactory(ActivityFactory activityFactory)
    {
        if (!_generateLibraryRequest.UseImplicitAssemblyRefs)
            return;
        _dependenciesRepo.AddRange(activityFactory.Assemblies);
    }

    /// <summary>
    /// Clears the process-wide caches that all instances share.
    /// </summary>
    public static void ClearCache()
    {
        ObjectFactoryCache.ClearCache();
        ActivityFactoryCache.ClearCache();
        LibraryFactoryCache.ClearCache();
    }

    /// <summary>
    /// Returns an empty qualifier for the same namespace, so the caller uses the bare class name;
    /// otherwise it returns the full target namespace.
    /// </summary>
    private static string GetNamespaceToInvokeGeneralCase(string fromNamespace, string toNamespace)
    {
        if (fromNamespace.Equals(toNamespace))
        {
            return string.Empty;
        }

        return toNamespace;
    }

    /// <summary>
    /// Drops the leading segments the two namespaces share. For example, "A.B.C" to "A.B.D.E" skips
    /// two segments and gives "D.E"; identical namespaces give an empty string.
    /// </summary>
    private static string GetNamespaceToInvokeClashingCase(string fromNamespace, string toNamespace)
    {
        var fromTokens = fromNamespace.Split('.');
        var toTokens = toNamespace.Split('.');

        var skipIndex = fromTokens.Zip(toTokens, (from, to) => (from, to)).TakeWhile(pair => pair.from == pair.to).Count();
        var takeWhileList = toTokens.Skip(skipIndex);
        return string.Join(".", takeWhileList);
    }

    /// <summary>
    /// Tracks, per context, which types each expression text has been used with. It returns the
    /// position of the matching type as the number of spaces to pad, and 0 when expressions are not
    /// compiled.
    /// </summary>
    private int GetPaddingWidth(string expressionText, Type expressionType, ObjectFactoryContext context)
    {
        var paddingWidth = 0;
        if (!_generateLibraryRequest.CompileExpressions)
            return paddingWidth;

        if (!context.ExpressionTextsMap.TryGetValue(expressionText, out var typeList))
        {
            // update type list w/ the cached expression type since this is the first occurrence of this expression text
            context.ExpressionTextsMap[expressionText] = new List<Type> { expressionType };
            return paddingWidth;
        }

        // find explicit, pre-cached expression type
        paddingWidth = typeList.FindIndex(t => t == expressionType || expressionType.IsAssignableFrom(t));

        // new expression type not found
        if (paddingWidth == -1)
        {
            // add new type to allowed expression types for this text
            paddingWidth = typeList.Count;
            // Continuing the example, int is appended at index 1, giving [string, int], and the
            // text gets one trailing space.
            typeList.Add(expressionType);
        }

        return paddingWidth;
    }

    private static string UpdateExpressionText(string expressionText, int paddingWidth)
    {
        // Appends paddingWidth spaces, so a width of 2 turns "x" into "x  ".
        return expressionText.PadRight(expressionText.Length + paddingWidth);
    }

    private static string GenerateInvokeWorkflowMethodName(string typeToInvoke)
    {
        // Interlocked makes names unique across parallel workers; the first name is "Get<Type>0".
        return $"Get{typeToInvoke}{Interlocked.Increment(ref _invokeWorkflowCounter) - 1}";
    }

    /// <summary>
    /// Gathers each activity's own resource and skips activities that have none.
    /// </summary>
    private static IEnumerable<ResourceDescription> GetResourceDescriptions(IEnumerable<IParsedActivity> parsedActivities)
    {
        List<ResourceDescription> resourceDescriptions = new();

        foreach (var rd in parsedActivities.Select(a => a.GetResourceDescription()).Where(rd=> rd is not null))
        {
            resourceDescriptions.Add(rd);
        }

        return resourceDescriptions;
    }

    /// <summary>
    /// With view models, request-level resources are left out here because Compile puts them in the
    /// ViewModels assembly instead.
    /// </summary>
    private IEnumerable<ResourceDescription> GetAssemblyResources(bool hasViewModelsSupport, IEnumerable<IParsedActivity> parsedActivities)
    {
        return hasViewModelsSupport ? GetResourceDescriptions(parsedActivities) :
                                      _generateLibraryRequest.AssemblyResources.Union(GetResourceDescriptions(parsedActivities));
    }

    /// <summary>
    /// Uses reflection on System.Activities internals. It clones the static full-caching options,
    /// sets SkipConstraints on the clone, and writes the clone back into the static field.
    /// Activity-tree processing that uses those options then skips constraint validation for the
    /// whole process.
    /// </summary>
    private static void DisableValidationBeforeTextExpressionsParse()
    {
        try
        {
            var processActivityTreeOptionsType = typeof(WorkflowInspectionServices).Assembly.GetType("System.Activities.ProcessActivityTreeOptions");
            var fullCachingOptions = processActivityTreeOptionsType.GetProperty("FullCachingOptions", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
            var clonedFullCachingOptions = processActivityTreeOptionsType.GetMethod("Clone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fullCachingOptions, null);
            processActivityTreeOptionsType.GetProperty("SkipConstraints", BindingFlags.Instance | BindingFlags.Public).SetValue(clonedFullCachingOptions, true);
            processActivityTreeOptionsType.GetField("fullCachingOptions", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, clonedFullCachingOptions);
        }
        catch (Exception ex)
        {
            Trace.TraceError(ex.Message);
            //do not fail in case this hack does not work
        }
    }
}
