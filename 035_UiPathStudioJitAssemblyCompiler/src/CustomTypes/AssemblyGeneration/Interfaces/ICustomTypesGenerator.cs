/*
 * Contract for installing compiled custom types into a project directory. InstallCustomTypesAsync
 * covers the whole directory, while InstallCustomTypeAsync handles one CustomTypeGenerateArgs and
 * returns the resulting CustomTypesAssembly. Its refactorXaml flag defaults to true, so callers
 * must opt out explicitly.
 */
using System.Threading.Tasks;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration.Interfaces;

public interface ICustomTypesGenerator
{
    ValueTask InstallCustomTypesAsync(string projectDirectory);

    /// <summary>
    /// Generates the assembly and the workflow handler together
    /// </summary>
    /// <param name="args">The items to compile together</param>
    /// <param name="projectDirectory">The project that receives the generated type</param>
    /// <param name="replaceAssembly">If the assembly already exists, replaces it</param>
    /// <param name="refactorXaml">Rename XAML assembly references</param>
    /// <returns>The compiled type(s)</returns>
    ValueTask<CustomTypesAssembly> InstallCustomTypeAsync(CustomTypeGenerateArgs args, string projectDirectory,
        bool replaceAssembly, bool refactorXaml = true);
}
