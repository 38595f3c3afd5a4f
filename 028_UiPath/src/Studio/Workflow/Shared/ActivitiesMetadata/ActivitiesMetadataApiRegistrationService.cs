/*
 * Creates a design API registration object from the type name that an assembly's metadata
 * declares. The type is looked up in the assembly itself first, then in a companion assembly whose
 * short name is the original name plus ".Design", found among the context assemblies. Two
 * overloads run the same lookup, one over IAssemblyInfo wrappers and one over plain Assembly
 * objects. The instance is wrapped in ApiRegistrationAdapter, which calls its public Initialize
 * method by reflection, so the type itself need not implement the interface. Any failure is traced
 * and gives null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using UiPath.Shared;
using System.Collections.Generic;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.Activities.Api;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Studio.Workflow.Shared.ActivitiesMetadata
{
    public static class ActivitiesMetadataApiRegistrationService
    {
        public static IRegisterWorkflowDesignApi GetApiRegistrationIfAvailable
            (IAssemblyInfo assembly, ActivitiesAssemblyInformation info, IEnumerable<IAssemblyInfo> contextAssemblies)
        {
            string registrationType = info.DesignerRegistrationType;

            // No declared type name means the assembly offers no designer registration.
            if (registrationType == null)
            {
                return null;
            }

            try
            {
                var typeResolutionAssembly = assembly;
                // assembly.GetType is an expensive operation cache info if needed in the future
                if (typeResolutionAssembly.ReflectionAssembly.GetType(registrationType) == null)
                {
                    // For example, an assembly named Acme.Activities is paired with one named
                    // Acme.Activities.Design.
                    var altAssemblyName = AssemblyNameCache.GetCachedShortName(assembly.ReflectionAssembly) + ".Design";
                    typeResolutionAssembly = contextAssemblies.FirstOrDefault(asm => AssemblyNameCache.GetCachedShortName(asm.ReflectionAssembly) == altAssemblyName);
                }

                // The null-conditional also covers a missing companion assembly, which
                // FirstOrDefault returns as null.
                if (typeResolutionAssembly?.ReflectionAssembly.GetType(registrationType) == null)
                {
                    Trace.TraceInformation($"Failed to resolve api registration type {registrationType} in assembly {AssemblyNameCache.GetCachedShortName(assembly.ReflectionAssembly)} or  {AssemblyNameCache.GetCachedShortName(assembly.ReflectionAssembly)}.design");
                    return null;
                }

                // Activator.CreateInstance needs a parameterless constructor; its absence throws,
                // and the exception is caught below.
                return new ApiRegistrationAdapter(Activator.CreateInstance(typeResolutionAssembly.Assembly.GetType(registrationType)));
            }
            catch (Exception e)
            {
                e.Trace();
                return null;
            }
        }

        public static IRegisterWorkflowDesignApi GetApiRegistrationIfAvailable
            (Assembly assembly, ActivitiesAssemblyInformation info, IEnumerable<Assembly> contextAssemblies)
        {
            string registrationType = info.DesignerRegistrationType;

            if (registrationType == null)
            {
                return null;
            }

            try
            {
                var resType = assembly.GetType(registrationType);
                if (resType == null)
                {
                    var altAssemblyName = AssemblyNameCache.GetCachedShortName(assembly) + ".Design";
                    var typeResolutionAssembly = contextAssemblies.FirstOrDefault(asm => AssemblyNameCache.GetCachedShortName(asm) == altAssemblyName);
                    // Without a companion assembly, resType stays null and the failure branch
                    // below returns null.
                    if (typeResolutionAssembly != null)
                        resType = typeResolutionAssembly.GetType(registrationType);
                }

                if (resType == null)
                {
                    Trace.TraceInformation($"Failed to resolve api registration type {registrationType} in assembly {AssemblyNameCache.GetCachedShortName(assembly)} or  {AssemblyNameCache.GetCachedShortName(assembly)}.design");
                    return null;
                }

                return new ApiRegistrationAdapter(Activator.CreateInstance(resType));
            }
            catch (Exception e)
            {
                e.Trace();
                return null;
            }
        }
    }

    public sealed class ApiRegistrationAdapter : IRegisterWorkflowDesignApi
    {
        /// <summary>
        /// Any object whose class has a public Initialize method that accepts the api argument.
        /// </summary>
        private readonly object _opaqueInjectionPoint;

        public ApiRegistrationAdapter(object opaqueInjectionPoint)
        {
            _opaqueInjectionPoint = opaqueInjectionPoint;
        }

        public void Initialize(IWorkflowDesignApi api)
        {
            try
            {
                // GetMethod returns null when no public Initialize exists, which makes the call
                // throw; it also throws when Initialize is overloaded. Both cases are traced as
                // warnings instead of being propagated.
                _opaqueInjectionPoint.GetType()
                .GetMethod("Initialize")
                .Invoke(_opaqueInjectionPoint, new object[]{ api});
            }
            catch(Exception e)
            {
                e.TraceAsWarning(nameof(ApiRegistrationAdapter));
            }
        }

    }



}
