/*
 * Picks the bindings recorded for one workflow and indexes them by activity id in two ways. One is
 * a lazy LINQ grouping keyed on each binding's first activity id. The other is an eager dictionary
 * that lists a binding under every id it names, plus each direct sub-binding under its own ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.ActivityCompiler.Properties;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;

namespace UiPath.ActivityCompiler.Bindings
{
    internal static class BindingUtils
    {
        /// <summary>
        /// The path match uses string ==, an ordinal, case-sensitive comparison, and the bindings
        /// of every matching entry are flattened into one sequence.
        /// </summary>
        public static IEnumerable<Binding> GetBindingsForWorkflow(
            string wfRelativePath,
            IReadOnlyCollection<WorkflowBindings> workflowBindings)
        {
            return workflowBindings.Where((r) => r.RelativePath == wfRelativePath)
                .SelectMany(b => b.Bindings);
        }

        public static IEnumerable<IGrouping<string, Binding>> GroupByActivityId(
            string wfRelativePath,
            IReadOnlyCollection<WorkflowBindings> workflowBindings)
        {
            // Only the first id forms the key: a binding on ids A and B lands only in group A, and
            // one with no ids lands in the null-key group.
            return GetBindingsForWorkflow(wfRelativePath, workflowBindings)
                .GroupBy((a) => a.ActivityIds.FirstOrDefault());
        }

        /// <summary>
        /// Only one level of SubBindings is walked. A binding on ids A and B is added to both
        /// lists, a null id throws ArgumentNullException, and ActivityIds and SubBindings must be
        /// non-null for the foreach loops.
        /// </summary>
        public static Dictionary<string, List<Binding>> GroupByActivityId(IEnumerable<Binding> wfBindings)
        {
            Dictionary<string, List<Binding>> result = new Dictionary<string, List<Binding>>();

            foreach (var binding in wfBindings)
            {
                foreach (var actId in binding.ActivityIds)
                {
                    if (actId == null)
                    {
                        throw new ArgumentNullException(Resources.BindingGenerationWithNullIdRefError);
                    }

                    if (!result.ContainsKey(actId))
                    {
                        result[actId] = new List<Binding>();
                    }

                    result[actId].Add(binding);
                }

                foreach (var subBind in binding.SubBindings)
                {
                    foreach (var actId in subBind.ActivityIds)
                    {
                        if (actId == null)
                        {
                            throw new ArgumentNullException(Resources.BindingGenerationWithNullIdRefError);
                        }

                        if (!result.ContainsKey(actId))
                        {
                            result[actId] = new List<Binding>();
                        }

                        result[actId].Add(subBind);
                    }
                }
            }

            return result;
        }
    }
}
