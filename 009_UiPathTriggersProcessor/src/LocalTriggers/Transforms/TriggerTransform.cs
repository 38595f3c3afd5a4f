using System.Text;
using System.Xml.Linq;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces.XmlTransform;
using UiPath.TriggersProcessor.LocalTriggers.Models;
using UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

namespace UiPath.TriggersProcessor.LocalTriggers.Transforms
{
    public class TriggerTransform : ITriggerTransform
    {
        private readonly ITransformCacheService _transformCacheService;
        private readonly ITriggerXmlParser _triggerXmlParser;
        private readonly ITriggerXmlGenerator _triggerXmlGenerator;

        public TriggerTransform(ITransformCacheService transformCacheService, ITriggerXmlParser triggerXmlParser, ITriggerXmlGenerator triggerXmlGenerator)
        {
            _transformCacheService = transformCacheService;
            _triggerXmlParser = triggerXmlParser;
            _triggerXmlGenerator = triggerXmlGenerator;
        }

        public async Task<TransformResult> Transform(TransformArgs transformArgs)
        {
            if (_transformCacheService.Get(transformArgs, out var cached))
            {
                await transformArgs.GeneratedWorkflowOutputStream.WriteAsync(cached.Bytes, 0, cached.Bytes.Length, transformArgs.CancellationToken);
                return new TransformResult
                {
                    Generated = true, ReplaceStartingWorkflow = cached.ReplaceStartingWorkflow
                };
            }

            var startingWorkflow = await _triggerXmlParser.Parse(transformArgs.StartingWorkflow.RelativePath, CancellationToken.None);

            System.Xml.Linq.XDocument generated = null;
            var replaceStartingWorkflow = false;
            if (startingWorkflow.StartTriggersActivity != null)
            {
                var otherWorkflows = await LoadAllWorkflows(transformArgs);
                generated = _triggerXmlGenerator.GenerateBigParallel(startingWorkflow, otherWorkflows);
            }
            else if (startingWorkflow.TriggerActivity != null)
            {
                generated = _triggerXmlGenerator.GenerateSingleTrigger(startingWorkflow);
                replaceStartingWorkflow = true;
            }
            else
            {
                var loadedWorkflows = await LoadAllWorkflows(transformArgs);
                if (transformArgs.RunLocalTriggersExists || loadedWorkflows.Any(o => o.StartTriggersActivity != null))
                    generated = _triggerXmlGenerator.GenerateBigParallel(startingWorkflow, loadedWorkflows);
            }

            var result = new TransformResult { ReplaceStartingWorkflow = replaceStartingWorkflow, Generated = false };

            if (generated != null)
            {
                var bytes = Encoding.UTF8.GetBytes(generated.ToString());
                await transformArgs.GeneratedWorkflowOutputStream.WriteAsync(bytes, 0, bytes.Length, transformArgs.CancellationToken);
                result.Generated = true;
                _transformCacheService.Add(transformArgs, new GeneratedWorkflowData { Bytes = Encoding.UTF8.GetBytes(generated.ToString()), ReplaceStartingWorkflow = result.ReplaceStartingWorkflow });
            }
            return result;
        }

        private async Task<List<TriggerWorkflowModel>> LoadAllWorkflows(TransformArgs transformArgs)
        {
            var otherWorkflows = new List<TriggerWorkflowModel>();
            foreach (var wfInfo in transformArgs.OtherWorkflows)
            {
                var wf = await _triggerXmlParser.Parse(wfInfo.RelativePath, CancellationToken.None);
                otherWorkflows.Add(wf);
            }

            return otherWorkflows;
        }


    }

    public class GeneratedWorkflowData
    {
        public byte[] Bytes { get; set; }
        public bool ReplaceStartingWorkflow { get; set; }
    }

}
