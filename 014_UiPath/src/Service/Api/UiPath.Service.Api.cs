/*
 * Defines immutable payloads, each derived from Message, and two async interfaces that use them:
 * one for operations that take payloads as parameters, one for event callbacks that receive them.
 * The stop, pause and resume payloads carry only a job Guid, set once in the constructor. The
 * project-details payload carries a process key string. Every interface member returns a Task;
 * only InstallProcess and GetProjectDetails accept a CancellationToken, which defaults to none.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Ipc;
namespace UiPath.Service.Api
{
	public sealed class StopJobParameters : Message
	{
		public Guid JobIdentifier
		{
			get;
		}

		public StopJobParameters(Guid jobIdentifier)
		{
			JobIdentifier = jobIdentifier;
		}
	}
	public sealed class PauseJobParameters : Message
	{
		public Guid JobIdentifier
		{
			get;
		}

		public PauseJobParameters(Guid jobIdentifier)
		{
			JobIdentifier = jobIdentifier;
		}
	}
	public sealed class ResumeJobParameters : Message
	{
		public Guid JobIdentifier
		{
			get;
		}

		public ResumeJobParameters(Guid jobIdentifier)
		{
			JobIdentifier = jobIdentifier;
		}
	}
	public sealed class ProcessListUpdatedArgs : Message
	{
		public IReadOnlyCollection<LocalProcessInformation> Processes { get; }

		/// <summary>
		/// The collection reference is stored as given, not copied, so later changes to a mutable
		/// source collection show through Processes.
		/// </summary>
		public ProcessListUpdatedArgs(IReadOnlyCollection<LocalProcessInformation> processes)
		{
			Processes = processes;
		}
	}
	public sealed class GetProjectDetailsParameters : Message
	{
		public string ProcessKey
		{
			get;
		}

		public GetProjectDetailsParameters(string processKey)
		{
			ProcessKey = processKey;
		}
	}
	public interface IAgentEvents
	{
		Task OnRobotStatusChanged(RobotStatusChangedEventArgs args);

		Task OnProcessListUpdated(ProcessListUpdatedArgs args);

		Task OnJobStatusChanged(JobStatusChangedEventArgs args);

		Task OnJobCompleted(JobCompletedEventArgs args);

		Task OnPackageDownload(PackageDownloadEventArgs args);
	}
	public interface IAgentOperations
	{
		Task RefreshStatus(RefreshStatusParameters parameters);

		Task<bool> InstallProcess(InstallProcessParameters parameters, CancellationToken ct = default(CancellationToken));

		Task<ProjectDetails> GetProjectDetails(GetProjectDetailsParameters parameters, CancellationToken ct = default(CancellationToken));

		Task<JobData> StartAgentJob(StartJobParameters parameters);

		/// <summary>
		/// Returns a bool result, whereas PauseJob and ResumeJob return a bare Task.
		/// </summary>
		Task<bool> StopJob(StopJobParameters parameters);

		Task PauseJob(PauseJobParameters parameters);

		Task ResumeJob(ResumeJobParameters parameters);
	}
}
