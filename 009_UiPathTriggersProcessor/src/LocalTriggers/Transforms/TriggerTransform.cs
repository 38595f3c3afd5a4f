/*
 * Turns a starting workflow plus the project's trigger workflows into one generated workflow XML,
 * caching the output bytes by transform arguments. CreateTransform makes the starting path
 * relative to the triggers folder and builds a per-call TriggerTransform whose parser reads
 * through the given stream provider. It runs Transform into a memory stream and writes a file only
 * when something was generated. Transform checks the shared cache first; on a miss it parses,
 * picks combined or single-trigger generation, writes the bytes and stores them in the cache.
 * GetIndexTriggerModels separately scans workflow files to list those holding triggers.
 */
using System.Text;
using System.Xml.Linq;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Shared.Triggers;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces.XmlTransform;
using UiPath.TriggersProcessor.LocalTriggers.Models;
using UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

namespace UiPath.TriggersProcessor.LocalTriggers.Transforms
{
    public class TriggerTransform : ITriggerTransform
    {
        /// <summary>
        /// Shared with the per-call instances CreateTransform builds, so their results go into this
        /// same cache.
        /// </summary>
        private readonly ITransformCacheService _transformCacheService;
        private readonly ITriggerXmlParser _triggerXmlParser;
        private readonly ITriggerXmlGenerator _triggerXmlGenerator;

        public TriggerTransform(ITransformCacheService transformCacheService, ITriggerXmlParser triggerXmlParser, ITriggerXmlGenerator triggerXmlGenerator)
        {
            _transformCacheService = transformCacheService;
            _triggerXmlParser = triggerXmlParser;
            _triggerXmlGenerator = triggerXmlGenerator;
        }

        /// <summary>
        /// Reports Generated true only when bytes were written to the output stream;
        /// ReplaceStartingWorkflow is true only for the single-trigger case and is replayed from
        /// the cache on a hit.
        /// </summary>
        public async Task<TransformResult> Transform(TransformArgs transformArgs)
        {
            // On a hit the stored bytes are written as they are and no workflow is parsed.
            if (_transformCacheService.Get(transformArgs, out var cached))
            {
                await transformArgs.GeneratedWorkflowOutputStream.WriteAsync(cached.Bytes, 0, cached.Bytes.Length, transformArgs.CancellationToken);
                return new TransformResult
                {
                    Generated = true, ReplaceStartingWorkflow = cached.ReplaceStartingWorkflow
                };
            }

            var startingWorkflow = await _triggerXmlParser.Parse(transformArgs.StartingWorkflow.RelativePath, transformArgs.CancellationToken);

            System.Xml.Linq.XDocument generated = null;
            var replaceStartingWorkflow = false;
            // Start triggers in the starting workflow take precedence over a trigger activity when
            // both are present.
            if (startingWorkflow.StartTriggersActivity != null)
            {
                // Every other workflow is parsed, one at a time in list order.
                var otherWorkflows = await LoadAllWorkflows(transformArgs);
                generated = _triggerXmlGenerator.GenerateBigParallel(startingWorkflow, otherWorkflows);
            }
            else if (startingWorkflow.TriggerActivity != null)
            {
                // A single trigger workflow is generated from itself alone, so the other workflows
                // are never parsed.
                generated = _triggerXmlGenerator.GenerateSingleTrigger(startingWorkflow);
                replaceStartingWorkflow = true;
            }
            else
            {
                // With neither kind in the starting workflow, output is generated only if the flag
                // is set or another workflow starts triggers; for example, flag false and only
                // single-trigger workflows elsewhere leaves generated null and writes nothing.
                var loadedWorkflows = await LoadAllWorkflows(transformArgs);
                if (transformArgs.RunLocalTriggersExists || loadedWorkflows.Any(o => o.StartTriggersActivity != null))
                    generated = _triggerXmlGenerator.GenerateBigParallel(startingWorkflow, loadedWorkflows);
            }

            // Generated stays false until bytes are written, so a null document leaves the stream
            // untouched and reports nothing generated.
            var result = new TransformResult { ReplaceStartingWorkflow = replaceStartingWorkflow, Generated = false };

            if (generated != null)
            {
                // XDocument.ToString() omits the XML declaration, and the text is encoded as UTF-8
                // without a byte order mark.
                var bytes = Encoding.UTF8.GetBytes(generated.ToString());
                await transformArgs.GeneratedWorkflowOutputStream.WriteAsync(bytes, 0, bytes.Length, transformArgs.CancellationToken);
                result.Generated = true;
                // The document is serialized again to produce the array stored in the cache entry.
                _transformCacheService.Add(transformArgs, new GeneratedWorkflowData { Bytes = Encoding.UTF8.GetBytes(generated.ToString()), ReplaceStartingWorkflow = result.ReplaceStartingWorkflow });
            }
            return result;
        }

        /// <summary>
        /// Loads each workflow-extension file synchronously from disk under triggersFolderPath and
        /// keeps only those with a start-triggers or trigger activity; the returned task is already
        /// complete.
        /// </summary>
        public Task<List<IndexTriggerModel>> GetIndexTriggerModels(string triggersFolderPath, List<InputWorkflowInfo> workflows)
        {
            var models = new List<IndexTriggerModel>();
            foreach (var wfInfo in workflows.Where(w => w.RelativePath.HasWorkflowExtension()))
            {
                // Reads the file directly rather than through a stream provider; a trigger
                // workflow lacking its TriggerEventArgs argument throws from the constructor and
                // stops the whole scan.
                var wf = new TriggerWorkflowModel(XDocument.Load(Path.Combine(triggersFolderPath, wfInfo.RelativePath)), wfInfo.RelativePath);
                if (wf.StartTriggersActivity == null && wf.TriggerActivity == null)
                    continue;

                // Start records the start-triggers element's full XML name, and Local holds the
                // trigger activity model itself.
                models.Add(new IndexTriggerModel
                {
                    TriggerWorkflowPath = wfInfo.RelativePath,
                    LastModified = wfInfo.LastModified,
                    Start = wf.StartTriggersActivity == null ? null : new StartTriggersModel { TriggerType = wf.StartTriggersActivity.XElement.Name.ToString() },
                    Local = wf.TriggerActivity
                });
            }

            return Task.FromResult(models);
        }

        public async Task<StudioTransformResult> CreateTransform(string triggersFolderPath, string generatedWorkflowPath, string startingWorkflowPath,
            IWorkflowStreamProvider workflowStreamProvider, List<IndexTriggerModel> triggerModels, bool runLocalTriggersExists, CancellationToken ct)
        {
            // Example: folder /p and start /p/Main.xaml give Main.xaml, the same form as
            // TriggerWorkflowPath, which lets the start be excluded from OtherWorkflows below.
            var startingRelativePath = Path.GetRelativePath(triggersFolderPath, startingWorkflowPath);
            // A fresh instance lets parsing go through the caller's stream provider while the
            // cache and generator stay shared.
            var transform = new TriggerTransform(_transformCacheService, new TriggerXmlParser(workflowStreamProvider), _triggerXmlGenerator);

            // Output is buffered in memory so the target file is written only when a document was
            // generated.
            using var output = new MemoryStream();
            // The starting workflow's time comes from disk, the others' from the index models; the
            // project name is the last folder name, with any trailing separator trimmed first so
            // /work/MyProj/ still gives MyProj.
            var result = await transform.Transform(new TransformArgs
            {
                StartingWorkflow = new InputWorkflowInfo { RelativePath = startingRelativePath, LastModified = File.GetLastWriteTime(startingWorkflowPath) },
                OtherWorkflows = triggerModels.Where(m => m.TriggerWorkflowPath != startingRelativePath)
                    .Select(m => new InputWorkflowInfo { RelativePath = m.TriggerWorkflowPath, LastModified = m.LastModified }).ToList(),
                GeneratedWorkflowOutputStream = output,
                ProjectName = Path.GetFileName(Path.TrimEndingDirectorySeparator(triggersFolderPath)),
                RunLocalTriggersExists = runLocalTriggersExists,
                CancellationToken = ct
            });

            if (result.Generated)
            {
                // Creates the target directory first so a missing output folder does not fail the
                // write.
                Directory.CreateDirectory(Path.GetDirectoryName(generatedWorkflowPath));
                await File.WriteAllBytesAsync(generatedWorkflowPath, output.ToArray(), ct);
            }

            // The absolute path is returned only when a file was actually written.
            return new StudioTransformResult
            {
                Generated = result.Generated,
                ReplaceStartingWorkflow = result.ReplaceStartingWorkflow,
                GeneratedWorkflowAbsolutePath = result.Generated ? generatedWorkflowPath : null
            };
        }

        /// <summary>
        /// Parses only OtherWorkflows, not the starting workflow, in order; a parse failure
        /// propagates and ends the transform.
        /// </summary>
        private async Task<List<TriggerWorkflowModel>> LoadAllWorkflows(TransformArgs transformArgs)
        {
            var otherWorkflows = new List<TriggerWorkflowModel>();
            foreach (var wfInfo in transformArgs.OtherWorkflows)
            {
                var wf = await _triggerXmlParser.Parse(wfInfo.RelativePath, transformArgs.CancellationToken);
                otherWorkflows.Add(wf);
            }

            return otherWorkflows;
        }


    }

    /// <summary>
    /// Cache entry holding the serialized generated workflow and the ReplaceStartingWorkflow flag
    /// replayed on a hit.
    /// </summary>
    public class GeneratedWorkflowData
    {
        public byte[] Bytes { get; set; }
        public bool ReplaceStartingWorkflow { get; set; }
    }

}
