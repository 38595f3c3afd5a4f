/*
 * Declares asynchronous and synchronous ways to collect error sources for a dynamic activity and
 * file path. Each form takes a callback that maps an assembly name to an assembly.
 */
using System.Activities;
using System.Reflection;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Validation
{
    public interface ILightValidationService
    {
        Task<IReadOnlyCollection<ErrorSource>> GetErrorsAsync(
            DynamicActivity dynamicActivity,
            string filePath,
            Func<AssemblyName, Assembly> missingAssemblyResolver);

        /// <summary>
        /// Takes the same inputs as the asynchronous form but returns the errors directly.
        /// </summary>
        IReadOnlyCollection<ErrorSource> GetErrors(DynamicActivity dynamicActivity, string filePath,
            Func<AssemblyName, Assembly> missingAssemblyResolver);
    }
}
