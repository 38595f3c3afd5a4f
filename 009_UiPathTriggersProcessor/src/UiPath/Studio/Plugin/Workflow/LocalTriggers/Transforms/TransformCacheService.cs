/*
 * Keeps one cached transform result keyed by a hash of the arguments; Add replaces it and Get
 * returns it only when new arguments hash to the same nonzero value.
 */
using System;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;
using UiPath.TriggersProcessor.LocalTriggers.Models;
using UiPath.TriggersProcessor.LocalTriggers.Transforms;

namespace UiPath.Studio.Plugin.Workflow.LocalTriggers.Transforms
{
    public class TransformCacheService : ITransformCacheService
    {
        /// <summary>
        /// Starts as (0, null); a zero hash is never stored or matched, so this empty entry is
        /// never returned.
        /// </summary>
        private (int ArgsHash, GeneratedWorkflowData TransformResult) _lastTransformResult;

        public virtual void Add(TransformArgs args, GeneratedWorkflowData transformResult)
        {
            int argsHashCode = CalculateArgsHash(args);

            if (argsHashCode == 0) return;

            _lastTransformResult = new ValueTuple<int, GeneratedWorkflowData>(argsHashCode, transformResult);
        }

        public virtual bool Get(TransformArgs args, out GeneratedWorkflowData transformResult)
        {
            int argsHashCode = CalculateArgsHash(args);

            // Only the hash is compared, so any arguments with an equal nonzero hash count as a
            // hit.
            if (argsHashCode != 0 && argsHashCode == _lastTransformResult.ArgsHash)
            {
                transformResult = _lastTransformResult.TransformResult;
                return true;
            }

            transformResult = null;

            return false;
        }

        private int CalculateArgsHash(TransformArgs args)
        {
            try
            {
                // Each step is hash*31 + next; with ProjectName hashing to p the first step gives
                // 17*31+p = 527+p, and the order of OtherWorkflows changes the result.
                int hashCode = 17;
                hashCode = hashCode * 31 + args.ProjectName.GetHashCode();
                hashCode = hashCode * 31 + args.StartingWorkflow.GetHashCode();

                foreach(var eachOtherWorkflow in args.OtherWorkflows)
                {
                    hashCode = hashCode * 31 + eachOtherWorkflow.GetHashCode();
                }
                
                hashCode = hashCode * 31 + args.ExpressionLanguage.GetHashCode();

                return hashCode;
            }
            catch
            {
                // Any exception, such as from a null field, yields 0, which Add and Get treat as
                // not cacheable.
                return 0;
            }
        }
    }
}
