/*
 * An exception that carries the exceeded limit in MaxValue and passes no message to the base
 * Exception.
 */
using System;

namespace UiPath.Studio.Shared
{
    public class TreeNodesCounterExceededException : Exception
    {
        public int MaxValue { get; }

        public TreeNodesCounterExceededException(int maxValue)
        {
            this.MaxValue = maxValue;
        }
    }
}
