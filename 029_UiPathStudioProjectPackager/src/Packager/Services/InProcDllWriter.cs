/*
 * Wraps a GenerationResult that is already in memory in the IDllWriter interface, so a caller that
 * only knows a target path can have the DLL written there.
 */
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public class InProcDllWriter : IDllWriter
    {
        private readonly GenerationResult _generationResult;
        public InProcDllWriter(GenerationResult generationResult)
        {
            _generationResult = generationResult;
        }
        
        /// <summary>
        /// Delegates to WriteDll on the held result; nothing is generated here.
        /// </summary>
        public void WriteAssembly(string path)
        {
            _generationResult.WriteDll(path);
        }
    }
}
