/*
 * Turns global variable definitions into a loaded assembly, either by compiling them through the
 * language-specific compiler or by taking an already built file. In both paths the file is first
 * copied to a temporary location, and the copy is loaded into an AssemblyLoadContext held by this
 * instance. When the collectible assembly repository is enabled, every load gets a fresh
 * collectible context and the repository's registration moves to the new assembly. Otherwise one
 * non-collectible context is created once and reused for all loads.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Interfaces;
using UiPath.Studio.Shared;
using UiPath.Shared;
using UiPath.Project;
using Reflection = System.Reflection;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    internal sealed class GlobalVariablesAssemblyManager : IGlobalVariablesAssemblyManager
    {
        private static readonly object _syncObj = new object();
        private AssemblyLoadContext _assemblyContext;
        private readonly IFileSystem _fileSystem;
        private readonly Func<ExpressionLanguage, GlobalVariablesCompiler> _compilerFactory;
        private readonly Func<ICollectibleAssemblyRepository> _collectibleAssemblyRepositoryGetter;

        private readonly IGlobalVariablesSerializer _variablesSerializer;

        public GlobalVariablesAssemblyManager(
            IFileSystem fileSystem,
            Func<ExpressionLanguage, GlobalVariablesCompiler> compilerFactory,
            Func<ICollectibleAssemblyRepository> collectibleAssemblyRepositoryGetter,
            IGlobalVariablesSerializer variablesSerializer)
        {
            _fileSystem = fileSystem;
            _compilerFactory = compilerFactory;
            _collectibleAssemblyRepositoryGetter = collectibleAssemblyRepositoryGetter;
            _variablesSerializer = variablesSerializer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Reflection.Assembly LoadFromPath(string projectDirectory, string assemblyPath)
        {
            // A null path, a failed copy or a failed load all end in a null result rather than an
            // exception.
            if (assemblyPath == null)
            {
                return null;
            }

            var tempAssemblyPath = GlobalVariablesPathUtils.CreateAssemblyTempCopy(_fileSystem, projectDirectory, assemblyPath);
            if (tempAssemblyPath == null)
            {
                return null;
            }

            // On failure assembly is left null, which becomes the result.
            LoadAssemblyFromPath(tempAssemblyPath, out var assembly);

            // Clean duplicated files from local_variables folder
            var correspondingVariablesFolder = GlobalVariablesPathUtils.GetLocalVariablesDirectory(_fileSystem, projectDirectory);
            // Every real assembly in the local variables folder except the one at assemblyPath is
            // removed; this runs even when the load failed.
            GlobalVariablesPathUtils.TryCleanRealAssembliesExcept(_fileSystem, correspondingVariablesFolder, assemblyPath);
            return assembly;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Reflection.Assembly GenerateCorrespondingAssembly(ExpressionLanguage language, string projectDirectory, IEnumerable<GlobalVariableDefinition> variables)
        {
            // Compilation writes into the project's local variables folder; a failed compile
            // returns null before any copy is made.
            if (!GenerateAssembly(language, projectDirectory, variables, out var file))
            {
                return null;
            }

            var tempAssemblyPath = GlobalVariablesPathUtils.CreateAssemblyTempCopy(_fileSystem, projectDirectory, file);
            if (tempAssemblyPath == null)
            {
                return null;
            }

            LoadAssemblyFromPath(tempAssemblyPath, out var assembly);

            return assembly;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LoadAssemblyFromPath(string assemblyPath, out Reflection.Assembly assembly)
        {
            assembly = null;

            try
            {
                var collectibleAssemblyRepository = _collectibleAssemblyRepositoryGetter();
                // A null repository counts as disabled.
                bool isCollectibleAssemblyRepository = collectibleAssemblyRepository?.Enabled == true;

                if (isCollectibleAssemblyRepository)
                {
                    if (this._assemblyContext != null)
                    {
                        // Each collectible context receives a single load, so its first assembly
                        // is the one registered last time. An empty context, left by a failed
                        // load, is skipped.
                        var assemblyName = this._assemblyContext.Assemblies.FirstOrDefault();
                        if (assemblyName != null)
                        {
                            collectibleAssemblyRepository?.UnregisterLocalAssembly(assemblyName);
                        }
                    }

                    // The second constructor argument, true, makes the context collectible; a
                    // fresh Guid keeps each context name unique.
                    this._assemblyContext =
                        new AssemblyLoadContext("GlobalVariablesAssemblyContext" + Guid.NewGuid(), true);
                }
                else
                {
                    // Double-checked creation under the lock lets concurrent first loads share one
                    // context; later loads in this mode all go into it.
                    if (this._assemblyContext == null)
                    {
                        lock (_syncObj)
                        {
                            if (this._assemblyContext == null)
                            {
                                this._assemblyContext = new AssemblyLoadContext("GlobalVariablesAssemblyContext" + Guid.NewGuid(), false);
                            }
                        }
                    }
                }

                assembly = this._assemblyContext.LoadFromAssemblyPath(assemblyPath);

                if (isCollectibleAssemblyRepository)
                {
                    // Registered only after a successful load, so the next call can unregister it.
                    collectibleAssemblyRepository.RegisterLocalAssembly(assembly);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed load, is traced and reported as false with
                // assembly null.
                ex.Trace();
            }
            return false;
        }

        private bool GenerateAssembly(
            ExpressionLanguage language,
            string projectDirectory,
            IEnumerable<GlobalVariableDefinition> variables,
            out string? assemblyPath)
        {
            var destinationFolder = GlobalVariablesPathUtils.GetLocalVariablesDirectory(this._fileSystem, projectDirectory);
            // The assembly name comes from the serializer's reference for this set of variables.
            var assemblyName = GlobalVariablesPathUtils.GetAssemblyName(_variablesSerializer.GetUniqueSerializationReference(variables));

            return this._compilerFactory(language).Run(
                variables,
                destinationFolder,
                assemblyName,
                out assemblyPath);
        }
    }
}
