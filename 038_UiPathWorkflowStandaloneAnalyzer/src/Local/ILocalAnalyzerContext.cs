/*
 * Declares a disposable holder of an AssemblyLoadContext, with methods that add assemblies, load
 * registration candidates and load assemblies from a project directory.
 */
using System;
using System.Runtime.Loader;

namespace UiPath.Workflow.StandaloneAnalyzer.Local
{
    internal interface ILocalAnalyzerContext : IDisposable
    {
        AssemblyLoadContext Context { get; }
        void AddAssemblies(string[] assemblies);
        void LoadRegistrationAssemblyCandidates();
        void LoadProjectLocalAssemblies(string projectDir);
    }
}
