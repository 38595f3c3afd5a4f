namespace UiPath.Studio.Contracts
{
    public enum ValidationOperationStatus
    {
        Valid,
        NotValid,
        Faulted,
        Cancelled
    }

    public enum ValidationReason
    {
        /// <summary>
        /// Operation is triggered because of a files execution.
        /// </summary>
        FilesExecution,

        /// <summary>
        /// Operation is triggered because of a project execution.
        /// </summary>
        ProjectExecution,

        /// <summary>
        /// Operation is triggered manually in a file.
        /// </summary>
        FileManual,

        /// <summary>
        /// Operation is triggered manually in a project.
        /// </summary>
        ProjectManual,
        /// <summary>
        /// Operation is triggered on project publish.
        /// </summary>
        Publish,
        /// <summary>
        /// Operation is triggered on test cases publish.
        /// </summary>
        PublishTestCases
    }
}
