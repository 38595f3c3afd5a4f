/*
 * Dialog editor that flattens a dictionary of dictionaries into a read-only window titled with the
 * property's display name.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code
{
    using System.Activities.Presentation;
    using System.Activities.Presentation.PropertyEditing;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using View = UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code.ViewHelpers;

    public class ReadOnlyTreeDictionaryEditor : DialogPropertyValueEditor
    {
        public ReadOnlyTreeDictionaryEditor()
        {
            this.InlineEditorTemplate = View.BuildInlineEditorTemplate();
        }

        public override void ShowDialog(PropertyValue propertyValue, System.Windows.IInputElement commandSource)
        {
            // Produces one row per inner pair, tagged with its outer key as Environment. Example:
            // {Dev: {a: 1, b: 2}} gives (Dev, a, 1) and (Dev, b, 2). An outer key with an empty
            // inner dictionary adds no row.
            var rows = (from d in propertyValue.Value as Dictionary<string, Dictionary<string, string>>
                        from l in d.Value
                        select new { Environment = d.Key, Key = l.Key, Value = l.Value });

            View.ShowReadOnlyWindow(propertyValue.ParentProperty.DisplayName, (IEnumerable)rows);
        }
    }
}
