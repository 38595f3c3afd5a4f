/*
 * Records the outcome of a job: its identity copied from a JobModel, its final activity state, and
 * its output and exception. Output and exception are kept as JSON strings in private fields marked
 * for serialization, so a JobResult serialized with Newtonsoft carries them across. The Get
 * methods rebuild fresh objects from those strings on every call. The static factories pick the
 * state for completed, failed and canceled jobs.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using Newtonsoft.Json;
using UiPath.Ipc;
using UiPath.Shared;

namespace UiPath.Models
{
    public class JobResult
    {
        #region Constructors
        public JobResult() { }

        public JobResult(JobModel job,
            ActivityInstanceState state,
            IDictionary<string, object> output = null, 
            Exception exception = null)
        {
            // Reads the job's members directly, so a null job throws here before any state is set.
            JobId = job.Id;
            ProjectName = job.ProjectName;
            Process = job.Process;
            State = state;
            SetException(exception);
            SetOutput(output);
        }
        #endregion

        #region Properties
        public Guid JobId { get; set; }
        public string ProjectName { get; set; }
        public PublishedProcess Process { get; set; }
        /// <summary>
        /// Defaults to Executing, so a result built with the parameterless constructor reads as
        /// still running until State is set.
        /// </summary>
        public ActivityInstanceState State { get; set; } = ActivityInstanceState.Executing;

        public Error Exception { get; set; }

        public FaultedDetails FaultedDetails { get; set; }

        public PersistenceInfo SuspendedInfo { get; set; }

        /// <summary>
        /// Excluded from JSON because it is derived: a non-null SuspendedInfo is the only thing
        /// that makes this true.
        /// </summary>
        [JsonIgnore]
        public bool WasSuspended => SuspendedInfo != null;

        #endregion

        #region Public Methods
        public static JobResult CompletedResult(JobModel job, IDictionary<string, object> output) =>
            new JobResult(job, ActivityInstanceState.Closed, output);

        public static JobResult FailedResult(JobModel job, Exception ex) =>
            new JobResult(job, ActivityInstanceState.Faulted, exception: ex);

        public static JobResult CanceledResult(JobModel job, Exception ex) =>
            new JobResult(job, ActivityInstanceState.Canceled, exception: ex);

        public void SetOutput(IDictionary<string, object> output)
        {
            if (output == null)
            {
                _serializedOutput = null;
                _simpleSerializedOutput = null;
            }
            else
            {
                // The full serialization has no guard, so an exception here propagates to the
                // caller, including the constructor.
                _serializedOutput = JsonParser.SerializeObject(output);

                // The simple form is optional: on failure the error is traced and
                // _simpleSerializedOutput keeps its previous value, which is null on a new
                // instance.
                try
                {
                    _simpleSerializedOutput = JsonParser.SimpleSerializeObject(output);
                }
                catch (Exception ex)
                {
                    ex.Trace();
                }
            }
        }

        /// <summary>
        /// Deserializes a new dictionary on each call, so changes a caller makes to it never alter
        /// this result; returns null when no output was set.
        /// </summary>
        public virtual IDictionary<string, object> GetOutput()
        {
            if (_serializedOutput == null)
            {
                return null;
            }

            return JsonParser.DeserializeObject<IDictionary<string, object>>(_serializedOutput);
        }

        /// <summary>
        /// Works like GetOutput for the simple form, which can be null even after output was set if
        /// simple serialization failed.
        /// </summary>
        public Dictionary<string, object> GetSimpleOutput()
        {
            if (_simpleSerializedOutput == null)
            {
                return null;
            }
            return JsonParser.DeserializeObject<Dictionary<string, object>>(_simpleSerializedOutput);
        }

        /// <summary>
        /// Private but marked JsonProperty, so it is written and restored along with the JobResult
        /// itself.
        /// </summary>
        [JsonProperty]
        private string _simpleSerializedOutput;

        public string GetSimpleSerializedOutput() => _simpleSerializedOutput;

        public void SetException(Exception ex)
        {
            if (ex == null)
            {
                _serializedException = null;
                Exception = null;
            }
            else
            {
                // Keeps two forms: the public Error summary and the full exception as JSON, which
                // GetException reads.
                Exception = Error.FromException(ex);
                _serializedException = JsonParser.SerializeObject(ex);
            }
        }

        /// <summary>
        /// Rebuilds a new Exception from the stored JSON on each call, or returns null when none
        /// was set.
        /// </summary>
        public virtual Exception GetException()
        {
            if (_serializedException == null)
            {
                return null;
            }

            return JsonParser.DeserializeObject<Exception>(_serializedException);
        }
        #endregion

        #region Private Fields
        [JsonProperty] private string _serializedException;
        [JsonProperty] private string _serializedOutput;
        #endregion
    }

    /// <summary>
    /// Data kept for a suspended job; setting it on a JobResult is what makes WasSuspended true.
    /// </summary>
    public class PersistenceInfo
    {
        #region Properties
        public Guid InstanceId { get; set; }

        public IEnumerable<string> ResumeTriggers { get; set; }

        public int ResumeVersion { get; set; }

        public DateTime CompleteTime { get; set; }
        #endregion
    }

    /// <summary>
    /// Marked Serializable; JobExceptionExtensions stores instances of this type in Exception.Data.
    /// </summary>
    [Serializable]
    public class FaultedDetails
    {
        #region Properties
        public string DisplayName { get; set; }

        public string ActivityId { get; set; }

        public string WorkflowFile { get; set; }
        #endregion
    }
}
