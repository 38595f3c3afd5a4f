/*
 * Declares a service that records id and workflow pairs, can be reset, and reports offending
 * workflows on validation.
 */
using System.Collections.Concurrent;

namespace UiPath.TriggersProcessor.LocalTriggers.Interfaces
{
    public interface IDuplicateTriggerIdService
    {
        public void Add(string id, string workflow);

        public void Reset();

        public bool Validate(out List<string> offendingWorkflows);
    }
}
