/*
 * Holds the find text, the replacement text and the mode of a find-and-replace view, and notifies
 * when they change. It can also ask to be closed and clears highlighting asynchronously.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Interfaces.FindAndReplace
{
  public interface IFindAndReplaceViewModel : INotifyPropertyChanged
  {
    string FindText { get; set; }

    string ReplaceText { get; set; }

    bool IsReplaceMode { get; set; }

    event EventHandler OnRequestClose;

    Task ClearHighlight();
  }
}
