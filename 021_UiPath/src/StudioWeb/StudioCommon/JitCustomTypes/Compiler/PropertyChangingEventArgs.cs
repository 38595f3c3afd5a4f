/*
 * Event args for property change notifications that also expose a caller-supplied tuple,
 * forwarding ITuple's indexer and Length to it so handlers can read extra values from the args.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace UiPath.StudioWeb.StudioCommon.JitCustomTypes.Compiler
{
    internal class PropertyChangingEventArgs_bce574d32a4845c4b02032e8f265cf76
        : PropertyChangingEventArgs, ITuple
    {
        private readonly ITuple _tuple;

        /// <summary>
        /// Indexing and Length go straight to the wrapped tuple, so a null tuple makes both throw.
        /// </summary>
        public object this[int index] => _tuple[index];

        public int Length => _tuple.Length;

        public PropertyChangingEventArgs_bce574d32a4845c4b02032e8f265cf76(string propertyName, ITuple tuple) : base(propertyName)
            => _tuple = tuple;
    }

    internal class PropertyChangedEventArgs_bce574d32a4845c4b02032e8f265cf76
        : PropertyChangedEventArgs, ITuple
    {
        private readonly ITuple _tuple;

        public object this[int index] => _tuple[index];

        public int Length => _tuple.Length;

        public PropertyChangedEventArgs_bce574d32a4845c4b02032e8f265cf76(string propertyName, ITuple tuple) : base(propertyName)
            => _tuple = tuple;
    }
}
