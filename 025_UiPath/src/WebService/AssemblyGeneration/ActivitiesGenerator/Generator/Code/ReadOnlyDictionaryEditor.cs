/*
 * Dialog editor for a Dictionary<string, string> property that opens a read-only window, titled
 * with the property's display name, listing one row per entry.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code
{
    using System.Activities.Presentation;
    using System.Activities.Presentation.PropertyEditing;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using View = UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code.ViewHelpers;

    public class ReadOnlyDictionaryEditor : DialogPropertyValueEditor
    {
        public ReadOnlyDictionaryEditor()
        {
            this.InlineEditorTemplate = View.BuildInlineEditorTemplate();
        }

        public override void ShowDialog(PropertyValue propertyValue, System.Windows.IInputElement commandSource)
        {
            var dict = propertyValue.Value as Dictionary<string, string>;
            // Each pair becomes an anonymous object with Key and Value properties; the cast hands
            // the lazy projection over as a plain IEnumerable.
            View.ShowReadOnlyWindow(propertyValue.ParentProperty.DisplayName, (IEnumerable)dict.Select(l => new { Key = l.Key, Value = l.Value }));
        }
    }
}
