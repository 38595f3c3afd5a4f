namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Basic callback for progress operations
    /// </summary>
    /// <param name="newProgressValue">new progress value between [0, 100]. When null, the progress is indeterminate.</param>
    public delegate void ProgressChangedDelegate(double? newProgressValue, string newStatus = null);
}
