// Stand-in for System.Activities.Presentation.IActivityTemplateFactory (workflow designer): a toolbox
// entry that builds the activity dropped on the designer.
using System.Windows;

namespace System.Activities.Presentation
{
    public interface IActivityTemplateFactory
    {
        Activity Create(DependencyObject target);
    }

    public interface IActivityTemplateFactory<T> where T : class
    {
        T Create(DependencyObject target, IDataObject dataObject);
    }
}
