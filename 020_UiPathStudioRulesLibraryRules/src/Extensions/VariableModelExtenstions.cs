/*
 * Answers persistence questions about variables and their containers during analysis.
 * CheckPersistance tests one container: it must be an activity whose Type string resolves to a
 * type carrying PersistentActivityAttribute. CheckPersistanceRecursive applies that test
 * depth-first down the container tree, and TryGetPersistentParent applies it up the parent chain.
 * IsSerializable sorts a variable's type into a result enum.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using UiPath.Activities.Contracts.Persistence;
using UiPath.Shared;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

internal static class VariableModelExtenstions
{
    internal static (bool HasPersistanceAttribute, string DisplayName) CheckPersistance(this IVariableContainer container)
    {
        if (container is null)
        {
            return (false, string.Empty);
        }
        
        // Only activity models can qualify; other containers, empty type names and unresolved
        // types all fall through to false.
        var persistableActivity = container is IActivityModel activityModel
                                  && !string.IsNullOrEmpty(activityModel.Type)
                                  && activityModel.Type.GetTypeSafe(false) is { } activityType
                                  && activityType.GetCustomAttribute<PersistentActivityAttribute>() is not null;
        
        return persistableActivity ? (true, container?.DisplayName) : (false, string.Empty);
    }

    internal static (bool HasPersistanceAttribute, string DisplayName) CheckPersistanceRecursive(
        this IVariableContainer container)
    {
        var (hasPersistanceAttribute, displayName) = container.CheckPersistance();
        if (hasPersistanceAttribute)
        {
            return (true, displayName);
        }

        // Pre-order search: the first persistent container found wins and stops the search, with
        // the node itself tested before its children.
        foreach (var childContainer in container.GetChildVariableContainers())
        {
            var result = childContainer.CheckPersistanceRecursive();
            if (result.HasPersistanceAttribute)
            {
                return result;
            }
        }

        return (false, string.Empty);
    }
    
    internal static bool TryGetPersistentParent(this IWorkflowElement parent, out string parentDisplayName)
    {
        parentDisplayName = string.Empty;
        // The starting element is tested before its ancestors, so a persistent element reports its
        // own display name.
        while (parent is not null)
        {
            if (Type.GetType(parent.Type)?.GetCustomAttribute<PersistentActivityAttribute>() is not null)
            {
                parentDisplayName = parent?.DisplayName;
                return true;
            }

            parent = parent.ImmediateParent;
        }

        return false;
    }

    internal static IsSerializableResult IsSerializable(this IVariableModel variable)
    {
        var typeString = variable?.Type;
        if (typeString is null)
        {
            return IsSerializableResult.InputIsNull;
        }

        var type = Type.GetType(typeString);

        if (type is null)
        {
            return IsSerializableResult.FailedToResolveType;
        }
        
        // Any one marker is enough: the binary Serializable flag, either runtime serialization
        // interface, or a data-contract or Json.NET object attribute.
        var serializableVariable = type is { IsSerializable: true }
            || typeof(System.Runtime.Serialization.ISerializable).IsAssignableFrom(type)
            || typeof(System.Runtime.Serialization.IDeserializationCallback).IsAssignableFrom(type)
            || type.GetCustomAttribute<System.Runtime.Serialization.DataContractAttribute>() is not null
            || type.GetCustomAttribute<JsonObjectAttribute>() is not null;

        if (serializableVariable)
        {
            return IsSerializableResult.Serializable;
        }
        // Interfaces cannot be instantiated for the trial serialization below, so they are left
        // undecided.
        if (type.IsInterface == true)
        {
            return IsSerializableResult.CannotDetermine;
        }
        
        try
        {
            // try to serialize the type
            // this check was added because some types in .net don't have the above attributes set
            JsonConvert.SerializeObject(Activator.CreateInstance(type));
            return IsSerializableResult.Serializable;
        }
        catch (Exception)
        {
            return IsSerializableResult.NotSerializable;
        }
    }
}
