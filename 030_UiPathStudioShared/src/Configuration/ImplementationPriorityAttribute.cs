/*
 * Marks a class with a single integer priority. DefaultPriority supplies the constant 100, and
 * only one instance is allowed per class.
 */
using System;

namespace UiPath.Studio.Shared.Configuration
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ImplementationPriorityAttribute : Attribute
    {
        public ImplementationPriorityAttribute(int priority)
        {
            Priority = priority;
        }

        public const int DefaultPriority = 100;

        public int Priority { get; }
        
    }
}
