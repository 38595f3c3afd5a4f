/*
 * Wraps an exporter so that only activities matching a predicate reach it. Each batch is filtered
 * into a pooled array and forwarded as a new batch. Flush, shutdown and dispose are forwarded to
 * the wrapped exporter.
 */
using System;
using System.Buffers;
using System.Diagnostics;
using OpenTelemetry;

namespace UiPath.OpenTelemetry
{
    public static class BaseExporterExtensions
    {
        public static BaseExporter<Activity> ExportOnPredicateOnly(
            this BaseExporter<Activity> exporter,
            Func<Activity, bool> predicate
        )
        {
            return new FilteredExporter(exporter, predicate);
        }

        internal class FilteredExporter(
            BaseExporter<Activity> exporter,
            Func<Activity, bool> predicate
        ) : BaseExporter<Activity>
        {
            private readonly BaseExporter<Activity> _exporter = exporter;
            private readonly Func<Activity, bool> _predicate = predicate;

            public override ExportResult Export(in Batch<Activity> batch)
            {
                // The rented array holds at least as many slots as the batch, so every activity
                // fits even when all of them match.
                var rented = ArrayPool<Activity>.Shared.Rent((int)batch.Count);
                try
                {
                    int len = 0;
                    foreach (var activity in batch)
                    {
                        if (_predicate(activity))
                        {
                            // Matching activities are packed at the front: a batch of 5 with 2
                            // matches forwards a batch of length 2 made from slots 0 and 1.
                            rented[len++] = activity;
                        }
                    }

                    // The forwarded batch is empty when nothing matches. The wrapped exporter must
                    // finish with it before returning, because the array goes back to the pool
                    // right after.
                    return _exporter.Export(new Batch<Activity>(rented, len));
                }
                finally
                {
                    // The array is returned even if the wrapped exporter throws.
                    ArrayPool<Activity>.Shared.Return(rented, clearArray: true);
                }
            }

            protected override void Dispose(bool disposing)
            {
                _exporter.Dispose();
            }

            protected override bool OnForceFlush(int timeoutMilliseconds)
            {
                return _exporter.ForceFlush(timeoutMilliseconds);
            }

            protected override bool OnShutdown(int timeoutMilliseconds)
            {
                return _exporter.Shutdown(timeoutMilliseconds);
            }
        }
    }
}
