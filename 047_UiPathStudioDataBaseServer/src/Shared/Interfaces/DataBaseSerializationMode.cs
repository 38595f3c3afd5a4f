namespace UiPath.Studio.DataBaseServer.Shared.Interfaces;

/// <summary>How calls to a database server in another process are written on the wire.</summary>
public enum DataBaseSerializationMode
{
    Newtonsoft
}

/// <summary>The contract a database server program serves over IPC: queries go as JSON text.</summary>
public interface IDataBaseServer
{
    Task Init(UiPath.Studio.DataBaseServer.Shared.Models.JobArgs.DataBaseServerInitArgs args);

    /// <summary>Runs the query whose args type is named, on its args as JSON; returns the results as a JSON array.</summary>
    Task<string> Query(string argsType, string argsJson);

    Task Close();
}
