/*
 * Event arguments pair a newly produced assembly with a stale one, and a light record carries an
 * entity assembly key.
 */
using System.IO.Abstractions;
using System.Reflection;
using UiPath.Project;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.Interfaces;

public sealed class JitAssembliesEventArgs : EventArgs
{
    public Assembly NewAssembly { get; set; }
    public Assembly StaleAssembly { get; set; }
    public JitAssembliesEventArgs(Assembly newAssembly, Assembly staleAssembly)
    {
        NewAssembly = newAssembly;
        StaleAssembly = staleAssembly;
    }
}

/// <summary>
/// As a record it compares by value over its three settable properties.
/// </summary>
public sealed record EntityAssemblyKeyLight
{
    public string Name { get; set; }
    public string Hash { get; set; }
    public string AssemblyName { get; set; }
}
