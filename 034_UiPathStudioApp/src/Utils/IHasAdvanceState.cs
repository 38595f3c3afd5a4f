/*
 * Marks types whose state moves forward through one parameterless Advance call.
 */
namespace UiPath.Studio.App.Utils;

internal interface IHasAdvanceState
{
    void Advance();
}
