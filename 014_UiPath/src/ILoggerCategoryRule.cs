/// <summary>
/// Maps an initial logger category name to the category name it should be translated to.
/// </summary>
public interface ILoggerCategoryRule
{
    string Translate(string categoryInitialName);
}
