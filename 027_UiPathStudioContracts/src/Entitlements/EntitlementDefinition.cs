/*
 * Entitlements are named either as plain on/off flags or as single values that a supplied string
 * predicate accepts or rejects.
 */
using System;
using UiPath.Studio.Contracts.Features;

namespace UiPath.Studio.Contracts.Entitlements;

public abstract record EntitlementDefinition(string Name) : INamedElement;

public sealed record BooleanEntitlement(string Name) : EntitlementDefinition(Name);

public sealed record SingleValueEntitlement(string Name, Predicate<string> EvaluateValue) : EntitlementDefinition(Name);
