/*
 * Maps each data variation type to the generator that builds its setup workflow. The constructor
 * registers Entity and TestDataQueue, so only those two types have a setup. Call HasSetup before
 * Get, because Get throws an ArgumentException for any other type, including File.
 */
using System;
using System.Collections.Generic;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;
using UiPath.Studio.Workflow.Shared.DataVariation.Workflow;

namespace UiPath.Studio.Workflow.Shared.DynamicTestData
{
    public sealed class WorkflowGeneratorRepositoryService : IWorkflowGeneratorRepositoryService
    {
        /// <summary>
        /// Filled once in the constructor and never changed afterwards.
        /// </summary>
        private readonly Dictionary<DataVariationType, IDataWorkflowGenerator> _workflowGenerators = new Dictionary<DataVariationType, IDataWorkflowGenerator>();

        public WorkflowGeneratorRepositoryService(
            IEntitiesDataWorkflowGenerator entitiesDataWorkflowGenerator,
            ITestDataQueueWorkflowGenerator testDataQueueWorkflowGenerator)
        {
            _workflowGenerators.Add(DataVariationType.Entity, entitiesDataWorkflowGenerator);
            _workflowGenerators.Add(DataVariationType.TestDataQueue, testDataQueueWorkflowGenerator);
        }

        public IDataWorkflowGenerator Get(DataVariationType dataVariationType)
        {
            if (this._workflowGenerators.TryGetValue(dataVariationType, out var generator))
            {
                return generator;
            }

            throw new ArgumentException($"DataVariation {dataVariationType} was not configured to work as a setup dynamic data source.");
        }

        public bool HasSetup(DataVariationType dataVariationType)
        {
            return _workflowGenerators.ContainsKey(dataVariationType);
        }
    }
}
