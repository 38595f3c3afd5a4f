// Stand-in for the designer's view elements (System.Activities.Presentation, .View): WPF controls that
// show a model item.
using System.Activities.Presentation.Model;
using System.Windows;
using System.Windows.Controls;

namespace System.Activities.Presentation
{
    public class WorkflowViewElement : ContentControl
    {
        public static readonly DependencyProperty ModelItemProperty = DependencyProperty.Register(
            nameof(ModelItem), typeof(ModelItem), typeof(WorkflowViewElement));

        public ModelItem ModelItem
        {
            get => (ModelItem)GetValue(ModelItemProperty);
            set => SetValue(ModelItemProperty, value);
        }

        public EditingContext Context { get; set; }
    }

    public class ActivityDesigner : WorkflowViewElement
    {
    }

    public class WorkflowElementDialog : ContentControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(WorkflowElementDialog));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ModelItem ModelItem { get; set; }

        public EditingContext Context { get; set; }

        public DependencyObject Owner { get; set; }

        /// <summary>
        /// The window gets no OK or Cancel buttons, so this gives true only if the content sets the
        /// window's DialogResult; closing the window gives false.
        /// </summary>
        public bool ShowOkCancel()
        {
            var window = new Window { Title = Title, Content = this, SizeToContent = SizeToContent.WidthAndHeight };
            if (Owner != null)
            {
                window.Owner = Window.GetWindow(Owner);
            }
            return window.ShowDialog() == true;
        }
    }
}

namespace System.Activities.Presentation.View
{
    public class DesignerView : ContentControl
    {
        public UIElement RootDesigner { get; private set; }

        /// <summary>
        /// The context comes from the current root designer, not one given at construction as in
        /// the designer's DesignerView, so with none set the result is null.
        /// </summary>
        public void MakeRootDesigner(ModelItem modelItem)
        {
            var context = (RootDesigner as WorkflowViewElement)?.Context;
            var designer = context?.Services.GetService<ViewService>()?.GetView(modelItem) as UIElement;
            RootDesigner = designer;
            Content = designer;
        }
    }

    public abstract class ViewService
    {
        public abstract DependencyObject GetView(ModelItem modelItem);
    }

    public class WorkflowViewService : ViewService
    {
        private readonly EditingContext _context;

        public WorkflowViewService(EditingContext context) => _context = context;

        public override DependencyObject GetView(ModelItem modelItem)
        {
            var designerType = GetDesignerType(modelItem);
            if (designerType == null)
            {
                return null;
            }
            var view = (WorkflowViewElement)Activator.CreateInstance(designerType);
            view.Context = _context;
            view.ModelItem = modelItem;
            return view;
        }

        public Type GetDesignerType(ModelItem modelItem)
        {
            var attribute = modelItem == null
                ? null
                : ComponentModel.TypeDescriptor.GetAttributes(modelItem.ItemType)[typeof(ComponentModel.DesignerAttribute)] as ComponentModel.DesignerAttribute;
            return attribute == null ? null : Type.GetType(attribute.DesignerTypeName);
        }

        public bool ShouldAppearOnBreadCrumb(ModelItem modelItem, bool checkIfCanBeMadeRoot) =>
            typeof(ActivityDesigner).IsAssignableFrom(GetDesignerType(modelItem));
    }

    public static class ViewUtilities
    {
        public static bool IsViewExpanded(ModelItem modelItem, EditingContext context) =>
            modelItem?.View is not UIElement view || view.Visibility == Visibility.Visible;
    }
}
