/*
 * Accepts a GenerateTypeResult and processes it asynchronously, returning no value.
 */
using System.Threading.Tasks;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Models;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;

public interface IJitAssemblyManager
{
    Task Process(GenerateTypeResult result);
}
