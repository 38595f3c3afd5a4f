namespace UiPath.Studio.Contracts.Profile
{
  /// <summary>
  /// A profile whose flags were captured at one moment (see StudioProfileSnapshot).
  /// </summary>
  public interface IProfileSnapshot : IProfile
  {
  }
}
