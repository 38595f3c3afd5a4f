/*
 * Reports whether files and test cases can be imported.
 */
namespace UiPath.Studio.Contracts
{
    public interface IQueryCanImport
    {
        bool CanImportFiles();

        bool CanImportTestCase();
    }
}
