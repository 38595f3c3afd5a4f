/*
 * A small hierarchy of rule objects. Each rule names a target id, and relative rules add a
 * reference id. PositionAfterRule is the concrete relative rule and carries both ids with no
 * behaviour of its own.
 */
namespace UiPath.Studio.App.Collections;

public abstract class OrderingRule
{
    protected OrderingRule(string targetId) => TargetId = targetId;

    public string TargetId { get; }
}

public abstract class RelativeOrderingRule : OrderingRule
{
    protected RelativeOrderingRule(string targetId, string referenceId) : base(targetId) => ReferenceId = referenceId;

    public string ReferenceId { get; }
}

public sealed class PositionAfterRule : RelativeOrderingRule
{
    public PositionAfterRule(string targetId, string referenceId) : base(targetId, referenceId)
    {
    }
}
