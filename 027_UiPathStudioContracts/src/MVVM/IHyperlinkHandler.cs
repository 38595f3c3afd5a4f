using System;

namespace UiPath.Studio.Contracts.MVVM
{
  /// <summary>
  /// This contract is used by the app services that need to open a hyperlink.
  /// The host is responsible for the implementation.
  /// </summary>
  public interface IHyperlinkHandler
  {
    /// <summary>
    /// Opens the uri
    /// </summary>
    /// <param name="uri"></param>
    /// <param name="caption">Used to identify the intent for which the uri is opened. Can be used for logging</param>
    bool NavigateToUri(Uri uri, string caption);
  }
}
