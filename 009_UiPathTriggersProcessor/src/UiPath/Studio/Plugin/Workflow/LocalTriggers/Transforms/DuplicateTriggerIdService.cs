/*
 * Collects trigger ids with the workflow each came from, then reports every workflow whose id
 * occurs more than once; Reset clears it between runs.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;

namespace UiPath.Studio.Plugin.Workflow.LocalTriggers.Transforms;

public class DuplicateTriggerIdService : IDuplicateTriggerIdService
{
    private readonly Dictionary<string, List<string>> _ids = new();

    public void Add(string id, string workflow)
    {
        // A null id is never recorded, so it can never count as a duplicate.
        if (id == null)
        {
            return;
        }

        // Ensure there is a list that can store the right value
        if (!_ids.ContainsKey(id))
        {
            _ids[id] = [];
        }

        // Add the workflow to the list
        _ids[id].Add(workflow);
    }

    public bool Validate(out List<string> offendingWorkflows)
    {
        // A workflow appears once per occurrence, e.g. A→[w1,w2] and B→[w3] yield [w1,w2]; an
        // empty result means validation passes.
        offendingWorkflows = _ids.Where(i => i.Value.Count > 1).SelectMany(t => t.Value).ToList();
        return !offendingWorkflows.Any();
    }

    public void Reset()
    {
        _ids.Clear();
    }
}
