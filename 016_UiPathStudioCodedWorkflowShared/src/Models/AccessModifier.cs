/*
 * Lists access modifiers with fixed values: Public 0, Protected 1, Private 2.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public enum AccessModifier
{
    Public = 0,
    Protected = 1,
    Private = 2,
}
