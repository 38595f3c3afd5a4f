namespace UiPath.Studio.Contracts.Publish
{
  public interface IBeforePublishValidationResult
  {
    string Error { get; }

    string ErrorDetails { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether if bubble up event should be fired. If is not set, then the old behaviour.
    /// will be applied.
    /// </summary>
    bool? Result { get; }
  }
}
