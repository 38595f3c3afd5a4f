namespace UiPath.Studio.Contracts.Governance
{
  /// <summary>
  /// An interface for a property which is governed by GP.
  /// </summary>
  public interface IGovernedValue
  {
    /// <summary>
    /// Is the property value the default one following a GP or tenant restriction.
    /// </summary>
    bool IsGoverned { get; }

    /// <summary>
    /// Is the property is editable (not governed or edit not allowed).
    /// </summary>
    bool AllowEdit { get; }

    /// <summary>
    /// If the property editor has a change and an explicit save option (ex Tenant restrictions editor).
    /// </summary>
    /// <remarks>Usually this is used when the value is stored locally following a changing inside a GP editor and needs to be committed somewhere.</remarks>
    void Commit();
  }

  public interface IGovernedValue<T>: IGovernedValue
  {
    /// <summary>
    /// The (governed) value.
    /// </summary>
    T Value { get; set; }

    /// <summary>
    /// If the property editor has a change and an explicit re-evaluation is needed in the runtime (GP or Restrictions).
    /// </summary>
    void ReevaluateIsGoverned();
  }
}
