/*
 * Holds the wrapped flow node and bases wrapper equality and hashing on it, so two wrappers around
 * one node compare equal. Unwrap returns the node cast, or null.
 */
using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Wrappers.Base;

public abstract class FlowNodeDesignWrapperBase<T>(T node)
{
    protected readonly T _node = node;

    public TImpl? Unwrap<TImpl>() where TImpl : class => _node as TImpl;

    public override bool Equals(object? obj) => obj is FlowNodeDesignWrapperBase<T> other && EqualityComparer<T>.Default.Equals(_node, other._node);

    public override int GetHashCode() => HashCode.Combine(_node);
}
