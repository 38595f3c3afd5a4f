/*
 * Counts tree nodes and throws TreeNodesCounterExceededException once Value passes Maximum; a null
 * Maximum turns the limit off. With the default of 200000, the 200001st Increment throws and
 * leaves Value at 200001.
 */
namespace UiPath.Studio.Shared.TreeNodes.Models
{
    public class TreeNodesCounter
    {
        public TreeNodesCounter(int? maximum = DefaultMaximum)
        {
            Maximum = maximum;
        }

        public int Value { get; private set; }
        public int? Maximum { get; }

        public void Increment()
        {
            Value += 1;
            if (!IsValid)
            {
                throw new TreeNodesCounterExceededException(Maximum.Value);
            }
        }

        private bool IsValid => Maximum == null || Value <= Maximum.Value;

        public const int DefaultMaximum = 200000;
    }
}
