/*
 * Gives a validation step a header and a file list that is built lazily on first access.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Publish
{
  public interface IBeforePublishValidationArgs
  {
    System.Lazy<IReadOnlyCollection<string>> Files { get; }

    string Header { get; }
  }
}
