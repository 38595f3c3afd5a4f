// Stand-in for the designer's argument dictionary dialog (System.Activities.Presentation
// DynamicArgumentDialog, DynamicArgumentDesignerOptions): a dialog over a dictionary of arguments.
using System.Activities.Presentation.Model;
using System.Windows;

namespace System.Activities.Presentation
{
    public class DynamicArgumentDesignerOptions
    {
        public string Title { get; set; }
    }

    /// <summary>
    /// Shows its arguments in a designer dialog it makes on each call, rather than being one: the type
    /// itself then loads without WPF (a headless caller may need only its assembly).
    /// </summary>
    public static class DynamicArgumentDialog
    {
        public static bool ShowDialog(ModelItem activity, ModelItem data, EditingContext context, DependencyObject owner, DynamicArgumentDesignerOptions options) =>
            new WorkflowElementDialog { ModelItem = activity, Context = context, Owner = owner, Title = options?.Title, DataContext = data }.ShowOkCancel();
    }
}
