/*
 * Keeps the current set of activity assemblies and, on each update, works out which ones were not
 * in the previous set; the unfiltered list falls back to the activity assemblies when no full list
 * is given.
 */
using System.Linq;
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.Workflow.ActivitiesMetadata
{
    public class ActivitiesMetadataContext
    {
        public IAssemblyInfo[] Assemblies { get; protected set; } = new IAssemblyInfo[] { };
        public IAssemblyInfo[] NewAssemblies { get; protected set; } = new IAssemblyInfo[] { };
        public IAssemblyInfo[] NewAssembliesUnfiltered { get; protected set; } = new IAssemblyInfo[] { };

        public void AddAssemblies(IAssemblyInfo[] activitiesAssemblies, IAssemblyInfo[] allAssemblies = null)
        {
            NewAssembliesUnfiltered = allAssemblies ?? activitiesAssemblies;

            if (Assemblies == null)
            {
                Assemblies = activitiesAssemblies;
                NewAssemblies = activitiesAssemblies;
                return;
            }

            // Except uses default equality and drops duplicates, so a set of {A,B} updated with
            // {B,C} gives NewAssemblies {C}.
            NewAssemblies = activitiesAssemblies.Except(Assemblies).ToArray();
            Assemblies = activitiesAssemblies;
        }
    }
}
