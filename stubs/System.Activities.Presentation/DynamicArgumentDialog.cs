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

    public sealed class DynamicArgumentDialog : WorkflowElementDialog
    {
        private DynamicArgumentDialog(ModelItem activity, ModelItem data, EditingContext context, DependencyObject owner, DynamicArgumentDesignerOptions options)
        {
            ModelItem = activity;
            Context = context;
            Owner = owner;
            Title = options?.Title;
            DataContext = data;
        }

        public static bool ShowDialog(ModelItem activity, ModelItem data, EditingContext context, DependencyObject owner, DynamicArgumentDesignerOptions options) =>
            new DynamicArgumentDialog(activity, data, context, owner, options).ShowOkCancel();
    }
}
