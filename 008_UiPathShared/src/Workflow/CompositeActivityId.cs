using System;

namespace UiPath.Shared.Workflow
{
    /// <summary>
    /// Names an activity in a workflow by both of its ids: the runtime id ("1.12") and the
    /// designer's IdRef ("Sequence_1"). Two are equal when both ids match.
    /// </summary>
    [Serializable]
    public class CompositeActivityId : IEquatable<CompositeActivityId>
    {
        public string Id { get; set; }

        public string IdRef { get; set; }

        public void CopyFrom(CompositeActivityId other)
        {
            Id = other?.Id;
            IdRef = other?.IdRef;
        }

        public bool Equals(CompositeActivityId other) => other is not null && Id == other.Id && IdRef == other.IdRef;

        public override bool Equals(object obj) => Equals(obj as CompositeActivityId);

        public override int GetHashCode() => HashCode.Combine(Id, IdRef);

        public override string ToString() => Id ?? IdRef;
    }

    /// <summary>
    /// Something that points at one activity of a workflow.
    /// </summary>
    public interface IActivityIdentifier
    {
        string ActivityId { get; }

        string ActivityIdRef { get; }

        string WorkflowFilePath { get; }
    }
}
