/*
 * Property-grid dialog editor for editing a dictionary-valued activity property in the workflow
 * designer's dynamic argument dialog. ShowDialog finds the activity that owns the property and
 * takes the dictionary view of that property's model item. It then opens the dialog inside a model
 * editing scope, so the dialog's changes are committed together when it returns true and rolled
 * back otherwise.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code
{
    using System.Activities.Presentation;
    using System.Activities.Presentation.Converters;
    using System.Activities.Presentation.Model;
    using System.Activities.Presentation.PropertyEditing;

    /// <summary>
    /// This class allows to show a dictionary in a designer as argument grid
    /// </summary>
    public class ArgumentDictionaryEditor : DialogPropertyValueEditor
    {
        public ArgumentDictionaryEditor()
        {
            this.InlineEditorTemplate = ViewHelpers.BuildInlineEditorTemplate();
        }

        public override void ShowDialog(PropertyValue propertyValue,
                                 System.Windows.IInputElement commandSource)
        {
            // Argument to edit
            string displayName = propertyValue.ParentProperty.PropertyName;
            // The converter resolves the property entry to the model item of the activity that
            // owns it. PropertyName, not DisplayName, is the key used to find the property on that
            // item; DisplayName only titles the dialog.
            ModelItem inmodelItem = ((new ModelPropertyEntryToOwnerActivityConverter()
                                        .Convert(propertyValue.ParentProperty,
                                        typeof(ModelItem), false,
                                        null)) as ModelItem);
            DynamicArgumentDesignerOptions dynamicArgumentDesignerOptions =
                new DynamicArgumentDesignerOptions()
                {
                    Title = propertyValue.ParentProperty.DisplayName
                };

            ModelItem dictionaryModelItem = inmodelItem.Properties[displayName].Dictionary;
            using (ModelEditingScope editingScope =
                            dictionaryModelItem.BeginEdit(displayName + "Editing"))
            {
                if (DynamicArgumentDialog.ShowDialog(inmodelItem, dictionaryModelItem,
                                    inmodelItem.GetEditingContext(),
                                    inmodelItem.View, dynamicArgumentDesignerOptions))
                {
                    editingScope.Complete();
                }
                else
                {
                    editingScope.Revert();
                }
            }
        }
    }
}
