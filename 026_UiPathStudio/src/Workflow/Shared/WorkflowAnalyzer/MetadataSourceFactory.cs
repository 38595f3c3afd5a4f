/*
 * Converts analyzer metadata messages into MetadataSource objects. Only an Application-type
 * message with non-null metadata JSON produces a result: the JSON is deserialized into a
 * UseApplicationMessage and wrapped in an ApplicationMetadataEntry. Every other case returns null,
 * including malformed JSON, whose exception is traced and swallowed. The sequence overload applies
 * the single-message conversion lazily and drops the nulls.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UiPath.Analyzer.Shared;
using UiPath.Shared;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Contracts.Metadata;

namespace UiPath.Studio.Workflow.Shared.WorkflowAnalyzer
{
    public static class MetadataSourceFactory
    {
        public static MetadataSource CreateMetadataSource(this AnalyzerMetadataMessage message)
        {
            // Every type other than Application maps to None, which is then rejected below.
            var metadataType = message.MetadataType.ToLocalMetadataType();

            if (metadataType == AnalyzerMetadataType.Application)
            {
                if (message.Metadata != null)
                {
                    try
                    {
                        // Deserialization can yield null, for example for the JSON literal null.
                        // That case falls through to return null.
                        var usedApp = JsonConvert.DeserializeObject<UseApplicationMessage>(message.Metadata);
                        if (usedApp != null)
                        {
                            var entry = new ApplicationMetadataEntry(usedApp);
                            return new MetadataSource
                            {
                                MetadataType = metadataType,
                                Metadata = entry
                            };
                        }
                    }
                    catch (Exception e)
                    {
                        // Tracing instead of rethrowing means one bad message does not stop the
                        // sequence overload from processing the rest.
                        e.Trace();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This is an iterator, so conversion happens only while the result is enumerated, and
        /// again on each enumeration.
        /// </summary>
        public static IEnumerable<MetadataSource> CreateMetadataSource(this IEnumerable<AnalyzerMetadataMessage> messages)
        {
            foreach (var message in messages)
            {
                var source = message.CreateMetadataSource();
                if (source != null)
                {
                    yield return source;
                }
            }
        }

        public static AnalyzerMetadataType ToLocalMetadataType(this MetadataType metadataType)
        {
            return metadataType == MetadataType.Application 
                ? AnalyzerMetadataType.Application 
                : AnalyzerMetadataType.None;
        }
    }
}
