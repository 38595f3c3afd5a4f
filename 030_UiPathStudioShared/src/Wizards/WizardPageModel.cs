/*
 * Step wizard page that carries a data model supplied at construction and exposed read-only.
 */
using System.ComponentModel;

namespace UiPath.Studio.Shared.Wizards
{
    public class WizardPageModel<T> : BaseStepWizardPageModel where T : INotifyPropertyChanged
    {
        public WizardPageModel(T dataModel)
        {
            DataModel = dataModel;
        }

        public T DataModel { get; }
    }
}
