// Stand-in for System.Activities.Presentation.PropertyEditing (workflow designer): the property grid's
// value editors and the values they edit.
using System.Windows;
using System.Windows.Controls;

namespace System.Activities.Presentation.PropertyEditing
{
    public enum PropertyContainerEditMode
    {
        Inline,
        ExtendedPopup,
        ExtendedPinned,
        Dialog,
    }

    public abstract class PropertyEntry
    {
        public abstract string PropertyName { get; }

        public abstract string DisplayName { get; }
    }

    public abstract class PropertyValue
    {
        /// <summary>
        /// A null entry is accepted here; the designer's constructor throws ArgumentNullException.
        /// </summary>
        protected PropertyValue(PropertyEntry parentProperty) => ParentProperty = parentProperty;

        public PropertyEntry ParentProperty { get; }

        /// <summary>
        /// Subclasses store it directly; the designer's Value goes through GetValueCore and
        /// SetValueCore.
        /// </summary>
        public abstract object Value { get; set; }
    }

    public class PropertyValueEditor
    {
        public DataTemplate InlineEditorTemplate { get; set; }
    }

    public abstract class DialogPropertyValueEditor : PropertyValueEditor
    {
        public virtual void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
        }
    }

    public class EditModeSwitchButton : Button
    {
        public static readonly DependencyProperty TargetEditModeProperty = DependencyProperty.Register(
            nameof(TargetEditMode), typeof(PropertyContainerEditMode), typeof(EditModeSwitchButton),
            new PropertyMetadata(PropertyContainerEditMode.Inline));

        public PropertyContainerEditMode TargetEditMode
        {
            get => (PropertyContainerEditMode)GetValue(TargetEditModeProperty);
            set => SetValue(TargetEditModeProperty, value);
        }
    }
}
