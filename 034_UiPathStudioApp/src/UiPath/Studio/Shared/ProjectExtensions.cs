/*
 * Tells whether a document or path lies under a project's root location, using IsPathBaseOf on
 * that root; a null project, or a null document, gives false.
 */
using UiPath.Studio.Contracts;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Shared
{
    public static class ProjectExtensions
    {
        public static bool IsFromProject(this IProject project, IDocument document)
        {
            if (project == null || document == null)
            {
                return false;
            }
            return project.Root.Location.IsPathBaseOf(document.FilePath);
        }

        public static bool IsFromProject(this IProject project, string toCheck)
        {
            if (project == null)
            {
                return false;
            }
            return project.Root.Location.IsPathBaseOf(toCheck);
        }
    }
}
