using System;
using System.Activities.Presentation;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace UiPath.Studio.Shared.Controls
{

    /// <summary>
    /// A wrapper for the internal ActivityDelegateInfoPresenter of WorkflowDesigner
    /// </summary>
    public partial class ActivityDelegateInfoPresenterWrapper : UserControl
    {
        private const string ActivityDelegateInfoPresenterFullTypeName = "System.Activities.Presentation.ActivityDelegateInfoPresenter";
        private const string DelegateInfoPropertyFieldName = "DelegateInfoProperty";

        //We use reflection here since ActivityDelegateInfoPresenter is internal and we can't use it directly
        private static System.Type s_ActivityDelegateInfoPresenterType;
        private static DependencyProperty s_DelegateInfoDepProperty;

        static ActivityDelegateInfoPresenterWrapper()
        {
            //Use reflection to get access to the internal ActivityDelegateInfoPresenter & DelegateInfoProperty
            s_ActivityDelegateInfoPresenterType = typeof(ActivityDesigner).Assembly.GetType(ActivityDelegateInfoPresenterFullTypeName);
            FieldInfo fi = s_ActivityDelegateInfoPresenterType.GetField(DelegateInfoPropertyFieldName);
            s_DelegateInfoDepProperty = fi.GetValue(null) as DependencyProperty;
        }

        public ActivityDelegateInfoPresenterWrapper()
        {
            this.InitializeComponent();

            //Create the ActivityDelegateInfoPresenter
            var activityDelegateInfoPresenter = (UserControl)Activator.CreateInstance(s_ActivityDelegateInfoPresenterType);

            //bind its DelegateInfoProperty to our DataContext
            contentControl.Content = activityDelegateInfoPresenter;
            var delegateInfoBinding = new Binding();
            activityDelegateInfoPresenter.SetBinding(s_DelegateInfoDepProperty, delegateInfoBinding);
        }
    }
}
