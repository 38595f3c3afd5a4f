/*
 * Read-only progress report giving how many items are processed out of the total count.
 */
namespace UiPath.Studio.Plugin.Workflow.Shared.CodedWorkflows.Models
{
    public class AnalyzerUpdateModel
    {
        public  int ProcessedItems { get; }

        public  int AllItems { get; }

        public AnalyzerUpdateModel(int processedItems, int allItems)
        {
            this.ProcessedItems = processedItems;
            this.AllItems = allItems;
        }
    }
}
