/*
 * Builds the activities-metadata resource embedded in the library. It first resets the resource
 * list. When metadata is enabled, it fills ActivityInformationMetadata on each unit that has an
 * ActivityBuilder, gathers the Activity entries and serialises them with the designer registration
 * type as indented JSON.
 */
using System.Text;
using Microsoft.CodeAnalysis;
using Newtonsoft.Json;
using UiPath.ActivityCompiler.Utils;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.ActivityCompiler.CompilerV3
{
    /// <summary>
    /// When the options ask for activities metadata, describes each compiled workflow and embeds the
    /// descriptions as the library's Resources.ActivitiesMetadata.json.
    /// </summary>
    internal class FullAssemblyResourcesGeneratorService : GeneratorService, IAssemblyResourcesGeneratorService
    {
        public FullAssemblyResourcesGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        public void GenerateAssemblyResources(ref ProjectCompilationUnit projectCompilationUnit)
        {
            // Reset first, so that a disabled option leaves an empty list rather than resources
            // left over from an earlier run.
            projectCompilationUnit.AssemblyResources = [];
            if (!CompilationOptions.AddActivitiesMetadata)
                return;

            // Units without an ActivityBuilder are skipped, and their ActivityInformationMetadata
            // stays as it was. The null-conditional below tolerates that.
            foreach (var fileCompilationUnit in projectCompilationUnit.CompilationUnits.Where(f => f.ActivityBuilder != null))
            {
                fileCompilationUnit.ActivityInformationMetadata = CompilerUtils.BuildActivityMetadata(
                    CompilerUtils.GetWorkflowInformation(fileCompilationUnit.AbsoluteFilePath, fileCompilationUnit.ActivityBuilder),
                    fileCompilationUnit.RelativeFilePath,
                    fileCompilationUnit.ResolvedNamespaceName,
                    fileCompilationUnit.ClassName,
                    fileCompilationUnit.ActivityBuilder);
            }

            var activitiesInfo = new ActivitiesAssemblyInformation
            {
                Activities = projectCompilationUnit.CompilationUnits.Select(f => f.ActivityInformationMetadata?.Activity).Where(a => a != null).ToList(),
                DesignerRegistrationType = $"{LibraryName}.Internals.{LibraryName}ApiRegistration"
            };
            // Null properties are left out of the JSON instead of being written as null.
            var json = JsonConvert.SerializeObject(activitiesInfo, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            projectCompilationUnit.AssemblyResources =
            [
                new ResourceDescription(LibraryName + ".Resources.ActivitiesMetadata.json", () => new MemoryStream(Encoding.UTF8.GetBytes(json)), false)
            ];
        }
    }
}
