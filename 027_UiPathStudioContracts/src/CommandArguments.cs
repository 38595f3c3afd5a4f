/*
 * Argument objects for commands. Reference-search results are grouped by name and come with a
 * navigator and request info. A close-project request carries a force flag. Open requests name
 * either a file or a folder to browse. The two open variants share an abstract base with a
 * protected constructor, so only derived types can be built. The close and open arguments fix
 * their values at construction, while the result types stay settable.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts;

public sealed class DisplayReferenceResultsArgs : IDisplayReferenceResultsArgs
{
    public IReferenceResultNavigator Navigator { get; set; }
    public IRequestInfo RequestInfo { get; set; }

    public IEnumerable<IGroupReferenceResults> Results { get; set; }
}

public sealed class GroupReferenceResults : IGroupReferenceResults
{

    public GroupReferenceResults(string groupName, IEnumerable<IReferenceResult> results)
    {
        GroupName = groupName;
        Results = results;
    }
    public string GroupName { get; set; }

    public IEnumerable<IReferenceResult> Results { get; set; }
}

[Serializable]
public class ReferenceResult : IReferenceResult
{
    public string Description { get; set; }
    public string FilePath { get; set; }
    public string Name { get; set; }
    public string Expression { get; set; }
}

public sealed class ApplicationCloseProjectCommandArgs
{
    public bool ForceClose { get; private set; }

    /// <summary>
    /// Omitting the argument gives a request with ForceClose false, and the private setter keeps it
    /// from changing later.
    /// </summary>
    public ApplicationCloseProjectCommandArgs(bool forceClose = false)
    {
        ForceClose = forceClose;
    }
}

public abstract class ApplicationOpenCommandArgs
{
    private string Description { get; }

    protected ApplicationOpenCommandArgs()
    {
    }
}

public sealed class ApplicationOpenFileArgs : ApplicationOpenCommandArgs
{
    public ApplicationOpenFileArgs(string path)
    {
        // A file path is required, and null throws ArgumentNullException, whereas
        // ApplicationBrowseFolderArgs accepts and stores a null folder as is.
        Path = path ?? throw new ArgumentNullException(nameof(path));
    }

    public string Path { get; private set; }
}

public sealed class ApplicationBrowseFolderArgs : ApplicationOpenCommandArgs
{
    public ApplicationBrowseFolderArgs(string folder)
    {
        Folder = folder;
    }

    public string Folder { get; private set; }
}
