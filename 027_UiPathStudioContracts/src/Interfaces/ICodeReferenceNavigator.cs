using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Interfaces
{
  public interface ICodeReferenceNavigator : IReferenceResultNavigator
  {
    /// <summary>
    /// Displays the source of the reference result and highlights it with a yellow color
    /// </summary>
    Task SelectSourceAsync(IReferenceResult result);

    /// <summary>
    /// Displays the source of the reference result and highlights it with a slightly different color than the one from Find and Replace. The highlight clears when clicked anywhere in the vicinity
    /// </summary>
    Task HighlightRangeWithClearAsync(IReferenceResult result);
    /// <summary>
    /// Clears the highlight from the source of the reference
    /// </summary>
    /// <param name="result">The reference result</param>
    Task ClearHighlight(IReferenceResult result);
  }
}
