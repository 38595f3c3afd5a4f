namespace UiPath.Studio.Contracts;

public interface IErrorDetails
{
}

public interface IGenericErrorDetails : IErrorDetails
{
    /// <summary>
    /// This file path is the main one responsible to the compile error detected.
    /// </summary>
    string FilePath { get; }
}

public interface ICodeErrorsDetails : IGenericErrorDetails
{
    /// <summary>
    /// The column in the document where the error took place.
    /// </summary>
    int Column { get; }

    string DocumentationLink { get; }

    /// <summary>
    /// The line in the document where the error took place.
    /// </summary>
    int Line { get; }
}
