/*
 * Generation options; Namespace also names the compiled assembly and its metadata resource.
 */
using System;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator
{
    [Serializable]
    public sealed class ClientArguments
    {
        public string Namespace { get; set; }
        public bool LinkedResources { get; set; }
    }
}
