namespace UiPath.ConnectionClient.Contracts;

// The Integration Service's answers and requests as ConnectionClient reads and sends them.

/// <summary>An access token; ExpiresIn is in seconds from when it was issued.</summary>
public class Token
{
    public string AccessToken { get; set; }

    public int ExpiresIn { get; set; }
}

public class Connector
{
    public string Key { get; set; }

    public string Name { get; set; }
}

public class Connection
{
    public string Id { get; set; }

    public string Name { get; set; }

    /// <summary>The connection's state, as the ping's ConnectionStatus.Status reports it.</summary>
    public string State { get; set; }

    public string ElementInstanceId { get; set; }

    public Connector Connector { get; set; }

    /// <summary>The folder the connection lives in (coded workflows name connections after it).</summary>
    public ConnectionFolder Folder { get; set; }
}

public class ConnectionFolder
{
    public string Path { get; set; }

    public bool PersonalWorkspace { get; set; }
}

public class ConnectionStatus
{
    public string Status { get; set; }
}

public class CreateConnectionRequest
{
    /// <summary>The key of the connector the connection is for.</summary>
    public string Connector { get; set; }
}

/// <summary>A sign-in session: the page the user authorizes the connection on.</summary>
public class Session
{
    public string SessionId { get; set; }

    public string AuthUrl { get; set; }
}

/// <summary>A session's progress; ExpiresAt is in Unix milliseconds.</summary>
public class SessionStatus
{
    public string Status { get; set; }

    public long ExpiresAt { get; set; }

    public string ConnectionId { get; set; }
}

/// <summary>The service's status; its body is not read.</summary>
public class Status
{
}

public class ConnectionMetadata
{
}

public class ConnectorMetadata
{
}

public class ConnectorActivity
{
}

public class GetDebugEventRequest
{
}

public class GetDebugEventResponse
{
}

/// <summary>The body of a failed answer.</summary>
public class ConnectionErrorResult
{
    public string Code { get; set; }

    public string Message { get; set; }
}

public enum ErrorCodes
{
    IntegrationServiceNotFound,
    CreateConnectionTimeout
}
