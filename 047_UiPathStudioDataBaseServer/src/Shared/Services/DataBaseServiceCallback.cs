namespace UiPath.Studio.DataBaseServer.Shared.Services;

/// <summary>The contract a database server calls back on its client.</summary>
public interface IDataBaseServiceCallback
{
}
