/*
 * Integer display positions for template kinds, numbered 0 to 12 without gaps, with Other last at
 * 12.
 */
namespace UiPath.Studio.Contracts
{
    public static class KnownTemplateDisplayOrder
    {
        public const int AutopilotGeneratedDocument = 0;
        public const int Sequence = 1;
        public const int Flowchart = 2;
        public const int LongRunningWorkflow = 3;
        public const int StateMachine = 4;
        public const int Form = 5;
        public const int CodedWorkflow = 6;
        public const int CodedTestCase = 7;
        public const int CodeSourceFile = 8;
        public const int TestCase = 9;
        public const int GlobalHandler = 10;
        /// <summary>
        /// The values are literals, so inserting a kind before this one means renumbering every
        /// later constant by hand.
        /// </summary>
        public const int FromWorkflowTemplate = 11;
        public const int Other = 12;
    }
}
