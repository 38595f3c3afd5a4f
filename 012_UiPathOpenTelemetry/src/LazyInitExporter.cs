/*
 * Defers creating the wrapped exporter until the first export, through a Lazy that runs the
 * factory once. Flush and shutdown report success without running the factory when nothing has
 * been exported yet. Dispose touches only an exporter that was actually created.
 */
using System;
using System.Diagnostics;
using OpenTelemetry;

namespace UiPath.OpenTelemetry
{
    internal class LazyInitExporter(Func<BaseExporter<Activity>> innerFactory)
        : BaseExporter<Activity>
    {
        private readonly Lazy<BaseExporter<Activity>> _innerLazy = new(innerFactory);

        public static BaseExporter<Activity> For(Func<BaseExporter<Activity>> innerFactory)
        {
            return new LazyInitExporter(innerFactory);
        }

        private BaseExporter<Activity> Inner => _innerLazy.Value;

        public override ExportResult Export(in Batch<Activity> batch)
        {
            return Inner.Export(in batch);
        }

        protected override void Dispose(bool disposing)
        {
            if (_innerLazy.IsValueCreated)
            {
                Inner.Dispose();
            }
        }

        protected override bool OnForceFlush(int timeoutMilliseconds)
        {
            // If the exporter was never used, for example because no batch arrived before
            // shutdown, the result is true and the factory never runs.
            return !_innerLazy.IsValueCreated || Inner.ForceFlush(timeoutMilliseconds);
        }

        protected override bool OnShutdown(int timeoutMilliseconds)
        {
            return !_innerLazy.IsValueCreated || Inner.Shutdown(timeoutMilliseconds);
        }
    }
}
