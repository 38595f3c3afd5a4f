/*
 * Detects designer OutArgument properties whose type changed while they stay bound to the same
 * variable, and queues retyping of those variables. OpenAsync snapshots the OutArgument properties
 * by name. CommitAsync reads the properties again, compares them with the snapshot and hands the
 * resulting symbol changes to the subclass's EnqueueMorphingAsync. Open, commit and dispose are
 * serialized by one async lock. A second commit after one that reached the comparison throws until
 * OpenAsync runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Activities;
using System.Activities.DesignViewModels;
using System.Activities.Expressions;
using System.Collections.Concurrent;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.StudioWeb.StudioCommon.Utils;

namespace UiPath.StudioWeb.StudioCommon.JitCustomTypes.Services
{
    public abstract class OutputSymbolsMorphingScopeBase : IOutputSymbolsMorphingScope, IDisposable
    {
        private bool _disposed;
        private bool _committed;
        /// <summary>
        /// Property name to OutArgument as captured by OpenAsync; null when no OutArgument
        /// properties existed.
        /// </summary>
        private IReadOnlyDictionary<string, System.Activities.OutArgument> _snapshot;

        protected OutputSymbolsMorphingScopeBase(IDesignerPropertiesViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        protected IDesignerPropertiesViewModel ViewModel { get; }

        private readonly AsyncLock _asyncLock = new ();

        protected abstract IEnumerable<IWorkflowSymbol> GetScopeSymbols();

        /// <summary>
        /// Generic view models and those without their own custom type management are skipped;
        /// OpenAsync then leaves the snapshot as it was.
        /// </summary>
        protected virtual bool ShouldApply() => !ViewModel.GetType().IsGenericType && ViewModel.Options.HasOwnCustomTypeManagement;

        protected abstract ValueTask EnqueueMorphingAsync(IReadOnlyList<WorkflowSymbolChange> variableTypeChanges);

        public async ValueTask OpenAsync()
        {
            if (!ShouldApply()) return;

            using (await _asyncLock.Acquire())
            {
                _snapshot = await GetOutputsSnapshotAsync();
                // Reopening resets the commit flag, so one instance can run several open and
                // commit rounds.
                _committed = false;
            }
        }

        public async ValueTask CommitAsync()
        {
            using (await _asyncLock.Acquire())
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException("scope");
                }
                if (_committed)
                {
                    throw new InvalidOperationException("scope already committed");
                }
                // This return sits outside the try, so with no snapshot _committed stays false and
                // a later commit is still allowed.
                if (_snapshot is not { Count: > 0 }) return;
                try
                {
                    var changes = await GetSymbolChangesAsync(_snapshot);
                    if (changes.Count == 0) return;
                    await EnqueueMorphingAsync(changes);
                }
                finally
                {
                    // Set in finally, so a failed comparison or enqueue still marks the scope
                    // committed and a retry throws.
                    _committed = true;
                }
            }
        }
        
        private async ValueTask<IReadOnlyDictionary<string, System.Activities.OutArgument>> GetOutputsSnapshotAsync()
        {
            var outputs = (await ViewModel.GetPropertiesAsync())
                .Where(p => p.Name != null && p.Value is System.Activities.OutArgument)
                .ToArray();

            // Returns null rather than an empty dictionary; CommitAsync treats both as nothing to
            // do.
            return outputs.Length == 0
                ? null
                : outputs.ToSafeDictionary(o => o.Name,
                    o => (System.Activities.OutArgument)o.Value);
        }

        private static string GetExpressionString(System.Activities.Argument argument)
        {
            string expressionStr = null;
            var expression = argument?.Expression;
            if (expression is null)
            {
                return null;
            }

            var expressionType = expression.GetType();

            // There are a lot of expression implementations and text is usually nicely available in either the Variable property or the ExpressionText property
            if (expressionType.IsGenericType &&
                expressionType.GetGenericTypeDefinition() == typeof(Literal<>))
            {
                return null;
            }

            if (expression is ITextExpression textExpression)
            {
                expressionStr = textExpression.ExpressionText?.Trim();
            }
            else if (expressionType.IsGenericType)
            {
                // The Variable property is read by reflection because the generic argument is
                // unknown here; the variable's name becomes the expression string.
                if (expressionType.GetGenericTypeDefinition() == typeof(VariableValue<>) ||
                    expressionType.GetGenericTypeDefinition() == typeof(VariableReference<>))
                {
                    var expProps = expression.GetType();
                    var varVal = expProps.GetProperty("Variable")?.GetValue(expression, null);
                    if (varVal is Variable variable)
                    {
                        expressionStr = variable.Name;
                    }
                }
            }

            return expressionStr;
        }

        private static Type GetOutputArgumentType(object propertyValue)
        {
            if (propertyValue is not System.Activities.OutArgument outArgument)
            {
                return null;
            }

            return outArgument.ArgumentType;
        }

        /// <summary>
        /// Example: snapshot "Result" is OutArgument&lt;string&gt; bound to variable x, and it is
        /// now OutArgument&lt;int&gt; still bound to x, which gives a change of x to Int32.
        /// </summary>
        private async ValueTask<IReadOnlyList<WorkflowSymbolChange>> GetSymbolChangesAsync(IReadOnlyDictionary<string, System.Activities.OutArgument> oldProps)
        {
            var result = new Dictionary<string, Type>();
            var symbols = GetScopeSymbols()
                .ToSafeDictionary(v => v.Name);

            var props = (await ViewModel.GetPropertiesAsync())
                .Where(p => p.Name != null)
                .ToSafeDictionary(p => p.Name);
            
            foreach (var (propName, oldProp) in oldProps)
            {
                if (!props.TryGetValue(propName, out var newProp))
                {
                    continue;
                }

                if (newProp?.Value is not System.Activities.OutArgument newValue)
                {
                    continue;
                }

                if (oldProp.ArgumentType == newValue.ArgumentType)
                {
                    continue;
                }
                
                var oldExprStr = GetExpressionString(oldProp);
                var newExprStr = GetExpressionString(newValue);

                // Requires identical expression text before and after, so a property re-bound to
                // another variable is not treated as a type change.
                if (string.IsNullOrEmpty(newExprStr) || oldExprStr != newExprStr)
                {
                    continue;
                }

                // The text must equal a scope symbol's name exactly, so an expression such as
                // x.Prop finds no symbol.
                if (!symbols.TryGetValue(newExprStr, out var variableSymbol))
                {
                    continue;
                }

                var argType = GetOutputArgumentType(newProp.Value);
                if (argType == null)
                {
                    continue;
                }
                // Keyed by symbol name, so when two properties bind the same variable, the last
                // one iterated sets the type.
                result[variableSymbol.Name] = argType;
            }

            return result.Select(kp => new WorkflowSymbolChange { Symbol = symbols[kp.Key], NewType = kp.Value })
                .ToArray();
        }
        
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            
            // The synchronous acquire waits for a running open or commit; only CommitAsync checks
            // _disposed.
            using var lockHandle = _asyncLock.AcquireSync();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
