namespace UiPath.Studio.Contracts.Interfaces.Errors
{
  public enum ErrorOrigin
  {
    Other,       //diverse and generic
    Analyzer,    //analyzer only
    Validator,   //the validator roslyn analyzer only
  }
}
