/*
 * Hands out IProcess instances: the current one, one by id, a newly created one, one started from
 * start info, or all matching a name.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace UiPath.Studio.Contracts
{
    public interface IProcessService
    {
        IProcess GetCurrentProcess();

        IProcess GetProcessById(int value);

        IProcess Create();

        IProcess Start(ProcessStartInfo startInfo);

        IReadOnlyCollection<IProcess> GetProcessesByName(string name);
    }
}
