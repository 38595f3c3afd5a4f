using System.Collections.Generic;

namespace UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;

/// <summary>A query over workflows of the project (full paths, or paths relative to the project folder).</summary>
public abstract class QueryArgs<TResult>
{
    public IReadOnlyCollection<string> Workflows { get; set; } = [];
}

/// <summary>Which files each workflow invokes.</summary>
public sealed class QueryReferencedFilesArgs : QueryArgs<QueryReferencedFilesResult>
{
}

public sealed class QueryReferencedFilesResult
{
    /// <summary>The workflow as the query named it.</summary>
    public string InvokerFileName { get; set; }
    public IReadOnlyCollection<FileReference> References { get; set; } = [];
}

/// <summary>A file a workflow invokes.</summary>
public sealed class FileReference
{
    /// <summary>The invoked file's full path.</summary>
    public string ReferencedFileName { get; set; }
    /// <summary>False where the file name is an expression: then which file is invoked is known only at run time.</summary>
    public bool HasLiteralExpression { get; set; }
}

/// <summary>The model of each workflow (activities, arguments, imported namespaces).</summary>
public sealed class QueryWorkflowModelArgs : QueryArgs<QueryWorkflowModelResult>
{
}

public sealed class QueryWorkflowModelResult
{
    public ModelWrapper WorkflowModel { get; set; }
}

/// <summary>The package bindings the activities of each workflow carry.</summary>
public sealed class QueryPackageBindingReferencesArgs : QueryArgs<QueryPackageBindingReferencesResult>
{
}

public sealed class QueryPackageBindingReferencesResult
{
    public string InvokerFileName { get; set; }
    public IReadOnlyCollection<PackageBindingReference> References { get; set; } = [];
}

/// <summary>What a database server starts with: the project folder and the assemblies its workflows use.</summary>
public sealed class DataBaseServerInitArgs
{
    public string[] Assemblies { get; set; }
    public string ProjectFolder { get; set; }
}
