/*
 * Window base that creates a behavior object of type T and attaches it to itself during
 * construction.
 */
using System;
using System.Windows;

namespace UiPath.Studio.Shared.Views
{
    public class BaseWindow<T> : Window
        where T : BaseWindowBehavior, new()
    {
        protected T _windowBehavior;

        public BaseWindow()
        {
            _windowBehavior = Activator.CreateInstance<T>();
            _windowBehavior.Attach(this);
        }
    }

    public class BaseWindow : BaseWindow<BaseWindowBehavior> { }
}
