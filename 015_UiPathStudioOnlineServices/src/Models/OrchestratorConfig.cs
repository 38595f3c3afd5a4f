/*
 * Pairs a non-serialized current folder with a serialized string-keyed map of nullable folder ids.
 */
using System.Runtime.Serialization;

namespace UiPath.Studio.OnlineServices.Models;

[Serializable]
[DataContract]
public sealed class OrchestratorConfig
{
    [IgnoreDataMember]
    public IOrchestratorFolder? CurrentFolder { get; set; }
    [DataMember]
    public Dictionary<string, long?>? FoldersIdsMap { get; set; }
}
