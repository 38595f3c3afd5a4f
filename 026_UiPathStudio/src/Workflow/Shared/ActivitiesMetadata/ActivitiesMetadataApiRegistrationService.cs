/*
 * Finds the designer registration type that an activity assembly's metadata names, creates it
 * through reflection, and wraps it in ApiRegistrationAdapter so callers can invoke Initialize
 * without a compile-time dependency on that type. The lookup checks the assembly itself first,
 * then a context assembly whose short name is the assembly's name plus ".Design". Each failure
 * path traces and returns null, so callers must handle a null registration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UiPath.Studio.Activities.Api;
using UiPath.Shared;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Studio.Workflow.Shared.ActivitiesMetadata;

// Methods in this class use reflection to call the injection entry points.
// Reflection is used to reduce dependency on UiPath.Studio.Activities.Api.
public static class ActivitiesMetadataApiRegistrationService
{
    public static IRegisterWorkflowDesignApi GetApiRegistrationIfAvailable(
        Assembly assembly,
        ActivitiesAssemblyInformation info,
        IEnumerable<Assembly> contextAssemblies)
    {
        string designerRegistrationType = info.DesignerRegistrationType;
        if (designerRegistrationType is null)
        {
            return null;
        }

        try
        {
            // Assembly.GetType returns null instead of throwing when the name is not found, and
            // that null triggers the fallback below.
            Type regType = assembly.GetType(designerRegistrationType);
            if (regType is null)
            {
                // try alternative location e.g. UiPath.WebAPI.Design
                string altAssemblyName = assembly.GetCachedShortName() + ".Design";
                // Example: for UiPath.WebAPI the search looks for a context assembly named
                // UiPath.WebAPI.Design, using an exact, case-sensitive comparison.
                var altAssemblyRegistration = contextAssemblies.FirstOrDefault(asm => asm.GetCachedShortName() == altAssemblyName);
                regType = altAssemblyRegistration?.GetType(designerRegistrationType);
            }

            if (regType is null)
            {
                Trace.TraceInformation($"Failed to resolve api registration type {designerRegistrationType} in assembly {assembly.GetCachedShortName()} or  {assembly.GetCachedShortName()}.design");
                return null;
            }

            // Activator.CreateInstance needs a public parameterless constructor; without one it
            // throws, and the catch below handles it.
            return new ApiRegistrationAdapter(Activator.CreateInstance(regType));
        }
        catch (Exception e)
        {
            e.Trace($"{nameof(GetApiRegistrationIfAvailable)}");
            return null;
        }
    }
}

public sealed class ApiRegistrationAdapter : IRegisterWorkflowDesignApi
{
    private readonly object _opaqueInjectionPoint;

    public ApiRegistrationAdapter(object opaqueInjectionPoint)
    {
        _opaqueInjectionPoint = opaqueInjectionPoint;
    }

    /// <summary>
    /// Finds a public method named Initialize on the wrapped object and invokes it with api.
    /// Exceptions, including those from a missing method, are traced as warnings and do not
    /// propagate.
    /// </summary>
    public void Initialize(IWorkflowDesignApi api)
    {
        try
        {
            _opaqueInjectionPoint.GetType().GetMethod("Initialize").Invoke(_opaqueInjectionPoint, [api]);
        }
        catch (Exception e)
        {
            e.TraceAsWarning($"{nameof(ApiRegistrationAdapter)}");
        }
    }
}
