// Stand-in for System.Activities.Presentation.Metadata (workflow designer): designer metadata
// registration.
namespace System.Activities.Presentation.Metadata
{
    public interface IRegisterMetadata
    {
        void Register();
    }

    /// <summary>The store of designer attributes; callers only name its type.</summary>
    public static class MetadataStore
    {
    }
}
