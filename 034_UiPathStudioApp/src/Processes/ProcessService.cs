/*
 * Turns System.Diagnostics.Process lookups and starts into IProcess wrappers made by the injected
 * factory, passing null through instead of wrapping it; Create instead builds a ProcessWrapper
 * around a new, unstarted Process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Processes
{
    public sealed class ProcessService : IProcessService
    {
        private readonly Func<Process, IProcess> _processWrapperFactory;

        public ProcessService(Func<Process, IProcess> processWrapperFactory)
        {
            _processWrapperFactory = processWrapperFactory;
        }

        public IProcess GetCurrentProcess()
        {
            return GetProcess(Process.GetCurrentProcess);
        }

        public IProcess GetProcessById(int value)
        {
            return GetProcess(() => Process.GetProcessById(value));
        }

        /// <summary>
        /// Both lookups share this method so the null check lives in one place; exceptions from the
        /// lookup, such as an unknown id, propagate.
        /// </summary>
        private IProcess GetProcess(Func<Process> func)
        {
            var process = func.Invoke();
            if (process is null)
            {
                return null;
            }

            return _processWrapperFactory.Invoke(process);
        }

        public IProcess Create()
        {
            return new ProcessWrapper(new Process());
        }

        public IReadOnlyCollection<IProcess> GetProcessesByName(string name)
        {
            var processes = Process.GetProcessesByName(name);
            // Callers always get a list, empty when no process matches.
            if ((processes is null) || (processes.Length == 0))
            {
                return new List<IProcess>();
            }

            return processes.Select(p => _processWrapperFactory.Invoke(p)).ToList();
        }

        public IProcess Start(ProcessStartInfo startInfo)
        {
            // Process.Start can return null; that null is returned rather than wrapped.
            var process = Process.Start(startInfo);
            if (process is not null)
            {
                return _processWrapperFactory(process);
            }

            return null;
        }
    }
}
