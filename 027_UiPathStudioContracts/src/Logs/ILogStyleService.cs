/*
 * Style services map a log entry view model to text-block and label style keys and carry a
 * priority. An aggregator collects these services through Add and answers the same two queries.
 */
namespace UiPath.Studio.Contracts.Logs
{
  public interface ILogStyleService
  {
    int Priority { get; }

    string GetTextBlockStyleKey(ILogEntryViewModel logEntryViewModel);
    string GetLabelStyleKey(ILogEntryViewModel logEntryViewModel);
  }

  public interface ILogStyleServiceAggregator
  {
    void Add(ILogStyleService service);

    string GetTextBlockStyleKey(ILogEntryViewModel logEntryViewModel);
    string GetLabelStyleKey(ILogEntryViewModel logEntryViewModel);
  }
}
