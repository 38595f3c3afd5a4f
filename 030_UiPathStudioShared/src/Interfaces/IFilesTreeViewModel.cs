/*
 * Files tree contract for focusing on a path or executing the file at a path, each returning a
 * boolean.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface IFilesTreeViewModel
    {
        /// <summary>
        /// Tries to focus on a path within the view model
        /// </summary>
        /// <param name="path">The path to focus on</param>
        /// <returns>
        /// true, if it managed to focus on the path
        /// false, otherwise
        /// </returns>
        bool FocusPath(string path);

        bool ExecuteFile(string path);
    }
}
