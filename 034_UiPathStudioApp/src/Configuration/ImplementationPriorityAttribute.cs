/*
 * A class attribute, allowed once per class, that carries an integer priority. DefaultPriority
 * gives 100 as the standard value.
 */
using System;

namespace UiPath.Studio.App.Configuration;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public sealed class ImplementationPriorityAttribute : Attribute
{
    public const int DefaultPriority = 100;

    public ImplementationPriorityAttribute(int priority)
    {
        Priority = priority;
    }

    public int Priority { get; }
}
