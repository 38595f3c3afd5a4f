/*
 * Takes ended activities from the tracer provider and puts them on a bounded channel. A dedicated
 * background thread drains the channel into an inner processor built from the registered stop
 * callbacks and export processors over lazy exporters. The thread waits out a startup delay before
 * draining, unless a flush, a shutdown or a full queue lifts that delay early. A flush enqueues a
 * marker that the thread completes once everything queued before it has been processed. Shutdown
 * closes the channel and joins the thread, and a single time budget is shared between the worker
 * and the inner processor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using OpenTelemetry;
using OpenTelemetry.Trace;
using UiPath.OpenTelemetry.Contracts;

namespace UiPath.OpenTelemetry
{
    internal sealed class BackgroundProcessor : BaseProcessor<Activity>
    {
        public delegate void OnStop(Activity activity);

        private readonly FlushAndBackPressureWorker _worker;
        private readonly BaseProcessor<Activity> _innerProcessor;
        private volatile bool _disposed;

        public BackgroundProcessor(
            // Should not be delayed at all, although they could opt to be delayed manually
            IEnumerable<OnStop> backgroundProcessors,
            // The exporters are delayed as much as we possibly can, to prevent any delays that
            // might be caused by the TracerProvider SDK init itself, e.g. because downstream types
            // are constructed eagerly by ServiceCollection.BuildServiceProvider()
            IEnumerable<LazyInitExporter> backgroundExporters,
            ActivityTracer.Options options
        )
        {
            // Each stop callback becomes its own processor that runs only on activity end.
            var addedProcessorsFromStop = backgroundProcessors.Select(onStop =>
                new ActivityProcessorToOtel(
                    new ActivityProcessor { ActivityStopped = onStop.Invoke }
                )
            );
            // SimpleActivityExportProcessor exports one activity at a time; because it runs on the
            // worker thread, the caller never waits for the export.
            var activityExportProcessors = backgroundExporters.Select(lazyInitExporter =>
                new SimpleActivityExportProcessor(lazyInitExporter)
            );

            // Stop callbacks are placed before exporters, so callbacks see each activity before it
            // is exported.
            BaseProcessor<Activity>[] processors =
            [
                .. addedProcessorsFromStop,
                .. activityExportProcessors,
            ];

            // With nothing registered, a processor with no callbacks stands in, so the worker
            // still drains the queue and drops the items.
            _innerProcessor = processors switch
            {
                { Length: > 0 } => new CompositeProcessor<Activity>(processors),
                _ => new ActivityProcessorToOtel(new()),
            };

            // The worker calls the inner processor's OnEnd directly for each dequeued activity.
            _worker = new(options, _innerProcessor.OnEnd);
        }

        public override void OnEnd(Activity activity)
        {
            // After shutdown has begun, ended activities are dropped instead of queued.
            if (_disposed)
            {
                return;
            }

            // This can block while the queue is full, and it throws if the worker thread has
            // already failed.
            _worker.AddItem(activity);
        }

        protected override bool OnForceFlush(int timeoutMilliseconds)
        {
            // Both steps draw on one budget. For example, with 1000 ms and a worker flush that
            // takes 300 ms, the inner flush gets about 700 ms.
            var timeout = new Timeout(timeoutMilliseconds);
            // The non-short-circuit & makes the inner flush run even when the worker flush times
            // out.
            return _worker.Flush(timeout.RemainingMsOrInfinite)
                & _innerProcessor.ForceFlush(timeout.RemainingMsOrInfinite);
        }

        protected override bool OnShutdown(int timeoutMilliseconds)
        {
            var timeout = new Timeout(timeoutMilliseconds);

            // The flag is set before the channel closes, so OnEnd stops enqueuing before writes
            // would start failing.
            if (!_disposed)
            {
                _disposed = true;
            }

            // The worker is completed first so that queued activities reach the inner processor
            // before it is shut down; & keeps the inner shutdown running even if the join times
            // out.
            return _worker.Complete(timeout.RemainingMsOrInfinite)
                & _innerProcessor.Shutdown(timeout.RemainingMsOrInfinite);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // On a second call the channel is already closed and the thread already joined, so
                // the worker part returns at once.
                OnShutdown((int)ActivityTracerHost.DefaultShutdownTimeout.TotalMilliseconds);
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
            finally
            {
                _innerProcessor.Dispose();
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// A negative timeout means wait forever. Otherwise the remaining time counts down from
        /// construction and never drops below zero: 100 ms with 150 ms elapsed gives 0.
        /// </summary>
        private readonly struct Timeout(int timeoutMilliseconds)
        {
            private readonly int _originalMs = timeoutMilliseconds;
            private readonly bool _isInfinite = timeoutMilliseconds < 0;
            private readonly Stopwatch _sw = Stopwatch.StartNew();

            public int RemainingMsOrInfinite =>
                !_isInfinite
                    ? Math.Max(0, _originalMs - (int)_sw.ElapsedMilliseconds)
                    : System.Threading.Timeout.Infinite;
        }

        /// <summary>
        /// Single-consumer queue with a startup-delay gate and a dedicated thread. The queue holds
        /// both activities and flush markers.
        /// </summary>
        private sealed class FlushAndBackPressureWorker
        {
            private readonly Thread _thread;
            private readonly Channel<object> _channel;
            private readonly Action<Activity> _process;
            private readonly ManualResetEventSlim _startupDelayGate;
            private readonly int _startupDelayMs;
            private volatile Exception? _workerLoopException;

            public FlushAndBackPressureWorker(ActivityTracer.Options options, Action<Activity> process)
            {
                // The writer waits when the queue is full, so producers are slowed instead of
                // losing items; only the worker thread reads.
                var boundedChannelOptions =
                    new BoundedChannelOptions(options.Capacity)
                    {
                        SingleReader = true,
                        SingleWriter = false,
                        FullMode = BoundedChannelFullMode.Wait
                    };
                _channel = Channel.CreateBounded<object>(boundedChannelOptions);
                _startupDelayMs = (int)options.BackgroundProcessingInitialDelay.TotalMilliseconds;
                // The gate starts open when the delay is zero or negative, so processing begins
                // immediately.
                _startupDelayGate = new ManualResetEventSlim(_startupDelayMs <= 0);
                _process = process;
                _thread =
                    new(WorkerLoop)
                    {
                        IsBackground = true, // won't prevent the process from terminating
                        Name = "BackgroundProcessor",
                    };
                _thread.Start();
            }

            /// <summary>
            /// Opening the gate first lets the thread drain the remaining items at once instead of
            /// finishing its delay. The thread leaves its loop after the closed channel is empty,
            /// and Join returns false if that takes longer than the timeout.
            /// </summary>
            public bool Complete(int timeoutMilliseconds)
            {
                BoostProcessing();
                _channel.Writer.TryComplete();
                return _thread.Join(timeoutMilliseconds);
            }

            /// <summary>
            /// The marker is completed only after every item queued before it has been processed.
            /// If the marker cannot be queued because the channel is closed, waiting for the thread
            /// to finish serves the same purpose.
            /// </summary>
            public bool Flush(int timeoutMilliseconds)
            {
                var timeout = new Timeout(timeoutMilliseconds);
                BoostProcessing();

                // Continuations run asynchronously, so whoever waits on the marker does not resume
                // on the worker thread.
                var tcs = new TaskCompletionSource<bool>(
                    TaskCreationOptions.RunContinuationsAsynchronously
                );
                return AddItem(tcs) ? tcs.Task.Wait(timeout.RemainingMsOrInfinite) : _thread.Join(timeout.RemainingMsOrInfinite);
            }

            public bool AddItem(object item)
            {
                // A failure in the worker loop is surfaced to every later producer instead of the
                // item being queued to a dead thread.
                if (_workerLoopException is { } ex)
                {
                    throw new InvalidOperationException("Background worker has failed", ex);
                }

                try
                {
                    // The common case is a non-blocking write.
                    if (!_channel.Writer.TryWrite(item))
                    {
                        // Queue is full (with TryWrite being lock-free); apply backpressure by waiting on
                        // the condvar to not waste cpu time busy-looping
                        BoostProcessing();
                        // The wait is synchronous because OnEnd is synchronous; the gate is opened
                        // first so the worker starts making room.
                        _channel.Writer.WriteAsync(item).AsTask().GetAwaiter().GetResult();
                    }

                    return true;
                }
                catch (ChannelClosedException)
                {
                    // oh well, no longer able to write, shutting down
                }
                // False means the item was not queued, which Flush uses to fall back to joining
                // the thread.
                return false;
            }

            /// <summary>
            /// Opens the startup gate early; once it is open, later calls return without touching
            /// it.
            /// </summary>
            private void BoostProcessing()
            {
                if (_startupDelayGate.IsSet)
                {
                    return;
                }

                try
                {
                    // The worker disposes the gate on exit, so a late call can find it already
                    // disposed.
                    _startupDelayGate.Set();
                }
                catch
                {
                    // disposed
                }
            }

            /// <summary>
            /// Runs on the dedicated thread. It waits for the startup delay or an early gate
            /// opening, then drains the channel in order until the channel is completed and empty.
            /// </summary>
            private void WorkerLoop()
            {
                try
                {
                    if (_startupDelayMs > 0)
                    {
                        // The wait ends when the delay elapses or the gate is set, whichever comes
                        // first.
                        _startupDelayGate.Wait(_startupDelayMs);
                    }

                    var reader = _channel.Reader;
                    // WaitToReadAsync returns false only after the writer is completed and every
                    // queued item has been read.
                    while (reader.WaitToReadAsync().AsTask().GetAwaiter().GetResult())
                    {
                        while (reader.TryRead(out var item))
                        {
                            switch (item)
                            {
                                case Activity activity:
                                    ProcessActivity(activity);
                                    break;
                                case TaskCompletionSource<bool> tcs:
                                    tcs.TrySetResult(true);
                                    break;
                                default:
                                    // Any other item type ends the loop and is recorded as the
                                    // worker's failure.
                                    throw new InvalidOperationException(
                                        "Unknown item type in background processor"
                                    );
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Recording the exception makes later AddItem calls throw instead of queuing
                    // items nobody will read.
                    _workerLoopException = ex;
                    ex.Trace();
                }

                // The gate is disposed on every exit path, including after a failure.
                _startupDelayGate.Dispose();
                return;

                void ProcessActivity(Activity activity)
                {
                    try
                    {
                        // Errors from processing one activity are caught and passed to Trace, so
                        // one bad item does not stop the loop.
                        _process.Invoke(activity);
                    }
                    catch (Exception ex)
                    {
                        ex.Trace();
                    }
                }
            }
        }
    }
}
