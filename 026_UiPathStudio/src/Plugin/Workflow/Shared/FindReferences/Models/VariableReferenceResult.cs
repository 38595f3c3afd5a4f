/*
 * Serializable find-references result that pairs a referenced variable with its location; both
 * properties are declared non-null but start unset until filled in.
 */
using System;
using Newtonsoft.Json;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;

namespace UiPath.Studio.Plugin.Workflow.Shared.FindReferences.Models;

[Serializable]
public sealed class VariableReferenceResult: ReferenceResult, IVariableReferenceResult
{
    public VariableReference Variable { get; set; } = null!;

    public LocationReference Location { get; set; } = null!;
}
