/*
 * Marker types that choose when a project file update runs: on project save, on project open, or
 * after a document is saved. OnDocumentSaved carries a predicate that decides which documents
 * qualify.
 */
namespace UiPath.Studio.Contracts
{
    public static class ProjectFileUpdateBehaviors
    {
        public sealed class OnProjectSave : IProjectFileUpdateBehavior { }
        public sealed class OnProjectOpen : IProjectFileUpdateBehavior { }
        public sealed class OnDocumentSaved : IProjectFileUpdateBehavior
        {
            public System.Predicate<IDocument> ShouldExecute { get; }

            public OnDocumentSaved(System.Predicate<IDocument> shouldExecute)
            {
                ShouldExecute = shouldExecute;
            }
        }
    }
}
