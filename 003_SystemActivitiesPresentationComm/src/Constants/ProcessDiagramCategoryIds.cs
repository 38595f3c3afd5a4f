/*
 * Holds one toolbox category id per process diagram element group, and every value shares the
 * ToolboxItem_ProcessDiagram prefix. Gateway has a category here, although BpoTags defines no
 * gateway tags.
 */
namespace System.Activities.Presentation.Common.Constants
{
    /// <summary>
    /// Category Ids of the toolbox items in ProcessDiagram
    /// </summary>
    public static class ProcessDiagramCategoryIds
    {
        public const string Task = "ToolboxItem_ProcessDiagramTask";
        public const string Gateway = "ToolboxItem_ProcessDiagramGateway";

        public const string Start = "ToolboxItem_ProcessDiagramStartEvent";
        public const string IntermediateThrow = "ToolboxItem_ProcessDiagramIntermediateThrow";
        public const string IntermediateCatch = "ToolboxItem_ProcessDiagramIntermediateCatch";
        public const string Boundary = "ToolboxItem_ProcessDiagramBoundaryEvent";

        public const string End = "ToolboxItem_ProcessDiagramEndEvent";
    }
}
