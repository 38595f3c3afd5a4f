/*
 * String constants naming drag-and-drop data keys for project items, snippets, raw objects, data
 * ids, entities, entity names and features. The values ProjectItem and SnippetsItem lack the
 * DragKey suffix.
 */
namespace UiPath.Studio.Contracts
{
    public static class DragKeys
    {
        public const string ProjectItemDragKey = "ProjectItem";

        public const string SnippetsItemDragKey = "SnippetsItem";

        public const string RawObjectDragKey = "RawObjectDragKey";

        public const string DataIdDragKey = "DataIdDragKey";

        public const string EntityDragKey = "EntityDragKey";

        public const string EntityNamesDragKey = "EntityNamesDragKey";

        public const string FeatureKey = "FeatureKey";
    }
}
