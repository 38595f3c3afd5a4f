/*
 * Finds the invoke-workflow refactoring in whichever loaded assembly first carries a
 * RefactoringsAttribute. It creates the attribute's entry point and keeps its InvokeWorkflow.
 */
using UiPath.ActivityPreprocessor.Exceptions;
using UiPath.ActivityPreprocessor.Properties;
using UiPath.Activities.Contracts;
using System;
using System.Linq;
using System.Reflection;
using UiPath.Shared;

namespace UiPath.ActivityPreprocessor.Utils;

public static class InvokeWorkflowFactory
{
    private static readonly Lazy<InvokeWorkflowRefactoring>
        _invokeWorkflowRefactoringLazy = new(GetInvokeWorkflowFactory);

    /// <summary>
    /// This reads the Lazy's value during type initialization, so the lookup runs no later than the
    /// first access. If the lookup throws, that exception reaches callers wrapped in a
    /// TypeInitializationException.
    /// </summary>
    public static InvokeWorkflowRefactoring Instance { get; } =
        _invokeWorkflowRefactoringLazy.Value;

    private static InvokeWorkflowRefactoring GetInvokeWorkflowFactory()
    {
        var refactoringsAttribute = AppDomain.CurrentDomain
         .GetAssemblies()
         .Select(ai => ai.GetCustomAttribute<RefactoringsAttribute>())
         .FirstOrDefault(att => att != null);
        if (refactoringsAttribute == null)
        {
            // When the target framework is NET, the message asks for an upgrade. For any other
            // framework, it reports the dependencies as missing.
            throw new MissingDependenciesException(GlobalSettings.TargetFramework is TargetFramework.Windows or TargetFramework.Portable ?
                Resources.TemplatedWorkflowBuilder_UpgradeSystemActivities :
                Resources.TemplatedWorkflowBuilder_MissingSystemActivities);
        }

        // The entry point needs a parameterless constructor. If it is not a Refactorings, the cast
        // gives null and the code falls to the same exception used for a null InvokeWorkflow.
        var refactorings = Activator.CreateInstance(refactoringsAttribute.EntryPoint) as Refactorings;
        var invokeWorkflow = refactorings?.InvokeWorkflow;

        if (invokeWorkflow == null)
        {
            throw new MissingDependenciesException(Resources.TemplatedWorkflowBuilder_MissingSystemActivities);
        }

        return invokeWorkflow;
    }
}
