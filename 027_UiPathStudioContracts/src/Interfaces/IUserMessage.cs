using System;

namespace UiPath.Studio.Contracts.Interfaces
{
  /// <summary>
  /// The priority of the message
  /// </summary>
  public enum MessagePriority
  {
    Info,
    Warning,
    Error,
  }

  /// <summary>
  /// Represents the response chosen by the user to a question
  /// </summary>
  public enum QueryAnswer
  {
    Yes,
    No,
    Abort
  }

  /// <summary>
  /// Available modes of presenting a user query
  /// </summary>
  public enum QueryOptions
  {
    YesNo,
    YesNoAbort,
  }

  /// <summary>
  /// Represents an object capable of delivering a message/question/progress status to the user
  /// </summary>
  public interface IUserMessage
  {
    /// <summary>
    /// Shows the message
    /// Modality is should be implied by the <see cref="IUserMessageExtended.QueryUser(UserQuery)"/> call
    /// </summary>
    /// <returns>if the user presses a button with IsAccepted flag, then the method will return true. If the user presses a button with IsCancel flag, then the method will return false</returns>
    bool? Show();
  }

  /// <summary>
  /// Represents a user message that can be further configured before being shown
  /// </summary>
  public interface IUserMessageExtended : IUserMessage
  {
    IUserMessageExtended WithTitle(string title);

    IUserMessageExtended WithDetails(string details);

    IUserMessageExtended WithException(Exception exception);

    IUserMessageExtended QueryUser(UserQuery query);

    IUserMessageExtended WithCopyToClipboard();
  }
}
