/*
 * Publishes an event that asks subscribers to start a find-and-replace session.
 */
using System;

namespace UiPath.Studio.Contracts.Interfaces.FindAndReplace
{
  public interface IFindAndReplaceHandlerService
  {
    event EventHandler<FindAndReplaceRequestEventArgs> RequestStartFindAndReplace;
  }
}
