/*
 * Describes a command by id, name, label and analytics name. IconBrush is its only settable
 * property.
 */
namespace UiPath.Studio.Contracts.MVVM.Commands
{
  public interface ICommandDescription
  {
    #region Properties

    string AnalyticsName { get; }

    string CommandId { get; }

    string CommandLabel { get; }

    string CommandName { get; }
    string IconBrush { get; set; }

    #endregion
  }
}
