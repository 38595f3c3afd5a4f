/*
 * Decides which compiled outputs can be reused by comparing hashes embedded in existing assemblies
 * with hashes of the current inputs. A workflow needs recompiling when its per-workflow dll is
 * missing, or when the dll's embedded hash differs from the SHA-256 of the workflow file. A
 * sources assembly named with a ".Core" suffix is valid only when its embedded hash matches the
 * combined hash of all source files. Mapper reuse depends on a "<project>.Mapper.json" list beside
 * the project dll, so MapperAssemblyExists can succeed only after a list has been written there,
 * for example by WriteMapperCacheFile.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Shared.Extensions;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.Shared.Utilities;
using UiPath.WorkflowProcessor.Common.Services.Interfaces;
using UiPath.WorkflowProcessor.Common.Utils;

namespace UiPath.Studio.ProjectCompiler.Services
{
    public sealed class CompilationCache : ICompilationCache
    {
        private readonly IAssemblyXamlHashExtractor _assemblyXamlHashExtractor;
        private readonly ISourceFileHashingService _sourceFileHashingService;
        private readonly IFileSystem _fileSystem;

        public CompilationCache(IFileSystem fileSystem, IAssemblyXamlHashExtractor assemblyXamlHashExtractor, ISourceFileHashingService sourceFileHashingService)
        {
            _fileSystem = fileSystem;
            _assemblyXamlHashExtractor = assemblyXamlHashExtractor;
            _sourceFileHashingService = sourceFileHashingService;
        }

        public IReadOnlyCollection<string> GetWorkflowsForCompilation(IWorkflowProject project, IEnumerable<string> workflows)
        {
            var list = workflows.ToList();
            // An empty input returns an empty collection at once, without starting the parallel
            // loop.
            if (list.Count == 0)
            {
                return new List<string>().AsReadOnly();
            }

            var workflowsForCompilation = new ConcurrentBag<string>();
            // One core is left free, and Math.Max keeps the value at least 1, so a single-core
            // machine gets 1 rather than 0.
            var options = new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, Environment.ProcessorCount - 1) };

            // Each check does its own file I/O and metadata load, so workflows are checked
            // concurrently and results go into a thread-safe bag. The returned order therefore
            // need not match the input order.
            Parallel.ForEach(list, options, workflow =>
            {
                if (!HasWorkflowCompilation(project, workflow))
                {
                    workflowsForCompilation.Add(workflow);
                }
            });

            return workflowsForCompilation.ToList().AsReadOnly();
        }

        private bool HasWorkflowCompilation(IWorkflowProject project, string workflow)
        {
            try
            {
                var relative = workflow.GetPathRelativeTo(project.ProjectDirectory);
                var activityAssemblyShortName = AssemblyNamingUtils.GetActivityAssemblyShortName(project.Name, relative);
                // The assembly path is built from the project name and the workflow's path
                // relative to the project directory, placed under ExecutionInstallDirectory with a
                // ".dll" extension.
                var sourceFilePath = Path.Combine(project.ExecutionInstallDirectory, activityAssemblyShortName) + ".dll";

                if (!_fileSystem.File.Exists(sourceFilePath))
                {
                    return false;
                }

                //Ignore cs files for now
                if (workflow.EndsWith(".cs"))
                {
                    // Returning false puts every .cs workflow into the compile list, even when a
                    // matching assembly exists.
                    return false;
                }

                var assemblyXamlHash = _assemblyXamlHashExtractor.GetXamlHashFromAssembly(sourceFilePath);

                // An assembly that carries no hash falls through to the final false, so the
                // workflow is recompiled.
                if (assemblyXamlHash != null)
                {
                    using var fs = _fileSystem.File.OpenRead(workflow);
                    var hash = HashUtils.ComputeSHA256Hash(fs);
                    // The comparison is exact string equality, so the format of ComputeSHA256Hash
                    // must match the format of the hash embedded at compile time.
                    return hash == assemblyXamlHash;
                }
            }
            catch (Exception ex)
            {
                // Any error is traced and treated as "needs compilation".
                ActivitiesCompiler.Utils.Trace(ex);
            }

            return false;
        }

        public bool MapperAssemblyExists(string projectName, string compileOutputDir, IEnumerable<string> neededMapperEntries)
        {
            try
            {
                var sourceFilePath = Path.Combine(compileOutputDir, projectName) + ".dll";

                if (!_fileSystem.File.Exists(sourceFilePath))
                {
                    return false;
                }

                var mapperCacheFilePath = Path.Combine(compileOutputDir, projectName) + ".Mapper.json";
                // A missing or malformed JSON file throws and the catch returns false. A file
                // containing null also ends in false, because ToHashSet then throws.
                var mapperEntries = JsonConvert.DeserializeObject<List<string>>(_fileSystem.File.ReadAllText(mapperCacheFilePath));

                // Extra cached entries are allowed. Needed {A} against cached {A,B} gives true,
                // while needed {A,C} gives false, and an empty needed set gives true.
                return neededMapperEntries.ToHashSet().IsSubsetOf(mapperEntries.ToHashSet());
            }
            catch
            {
                return false;
            }
        }

        public void WriteMapperCacheFile(string projectName, string compileOutputDir, IEnumerable<string> mapperEntries)
        {
            var mapperCacheFilePath = Path.Combine(compileOutputDir, projectName) + ".Mapper.json";
            // Any existing list is overwritten in full, not merged.
            _fileSystem.File.WriteAllText(mapperCacheFilePath, JsonConvert.SerializeObject(mapperEntries));
        }

        public bool HasValidSourcesAssembly(string projectName, string compileOutputDir, IEnumerable<string> sourceFiles)
        {
            if (!sourceFiles.Any())
            {
                // With no source files there is nothing to match, so the assembly is never
                // reported as valid.
                return false;
            }

            try
            {
                var sourcesAssemblyFileName = projectName + ".Core";
                var sourceFilePath = Path.Combine(compileOutputDir, sourcesAssemblyFileName) + ".dll";

                if (!_fileSystem.File.Exists(sourceFilePath))
                {
                    return false;
                }

                var assemblyXamlHash = _assemblyXamlHashExtractor.GetXamlHashFromAssembly(sourceFilePath);

                // A null or empty embedded hash counts as invalid, so the assembly is not reused.
                if (string.IsNullOrEmpty(assemblyXamlHash))
                {
                    return false;
                }

                // The combined hash bytes are turned into a string so they can be compared with
                // the string stored in the assembly.
                var currentSourceFilesCombinedHash = _sourceFileHashingService.ComputeHash(sourceFiles).ToArray().ToHashString();

                return assemblyXamlHash == currentSourceFilesCombinedHash;
            }
            catch
            {
                return false;
            }
        }
    }
}
