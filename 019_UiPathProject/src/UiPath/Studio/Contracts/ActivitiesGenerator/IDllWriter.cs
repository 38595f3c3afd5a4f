/*
 * Contract for writing a generated assembly to a given file path asynchronously.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.ActivitiesGenerator
{
    public interface IDllWriter
    {
        Task WriteAssembly(string path);
    }
}
