/*
 * Reference result data; only Expression is writable, and the other properties are read-only.
 */
namespace UiPath.Studio.Contracts
{
    public interface IReferenceResult
    {
        string Description { get; }
        string FilePath { get; }
        string Name { get; }
        string Expression { get; set; }
    }
}
