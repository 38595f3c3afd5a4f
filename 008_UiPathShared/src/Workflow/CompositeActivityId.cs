using System;

namespace UiPath.Shared.Workflow
{
    /// <summary>
    /// Names an activity of a workflow both ways it is known: its runtime id ("1.2.3") and the
    /// reference id the workflow file gives it.
    /// </summary>
    [Serializable]
    public sealed class CompositeActivityId : IEquatable<CompositeActivityId>
    {
        public string Id { get; set; }
        public string IdRef { get; set; }

        public void CopyFrom(CompositeActivityId other)
        {
            Id = other?.Id;
            IdRef = other?.IdRef;
        }

        public bool Equals(CompositeActivityId other) =>
            other is not null && Id == other.Id && IdRef == other.IdRef;

        public override bool Equals(object obj) => Equals(obj as CompositeActivityId);

        public override int GetHashCode() => HashCode.Combine(Id, IdRef);

        public override string ToString() => Id ?? IdRef;
    }
}
