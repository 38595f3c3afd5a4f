using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Interfaces
{
  public enum PreprocessingType {
    ExecutionTemplates,
    LocalTriggers
  }
  /// <summary>
  /// Represents a component capable of pre-processing (AKA rewriting) XAML at compile/debug-time.
  /// </summary>
  public interface IDocumentPreprocessor
  {
    PreprocessingType PreprocessingType{ get; }

    /// <summary>
    /// Checks if the preprocessor can handle a given document
    /// </summary>
    Task<bool> CanHandle(IDocument document, CancellationToken token = default);

    Task<bool> CanHandleAny(IReadOnlyCollection<IDocument> documents);


    /// <summary>
    /// Pre-processes the supplied XAML input, if compatible.
    /// </summary>
    /// <param name="document">The document to be checked for compatibility and preprocessed</param>
    /// <param name="isDebugging">A flag that marks if we are in debugging mode</param>
    /// <returns>The processed document. If no preprocessing is needed, the document is returned unmodified.</returns>
    Task<IDocument> Process(IDocument document, bool isDebugging);

    Task<IDictionary<IDocument, IDocument>> Process(IDictionary<IDocument, IDocument> documents, bool isDebugging);
  }
}
