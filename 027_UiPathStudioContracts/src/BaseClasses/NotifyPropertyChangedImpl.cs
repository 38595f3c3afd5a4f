/*
 * Base class for view models raising PropertyChanged, with the property name coming from the
 * caller, from a lambda or from an explicit string. SetIfChanged stores a new value only when it
 * differs under the type's default equality comparer, then raises the event, then runs an optional
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace UiPath.Studio.Contracts.BaseClasses
{
    public class NotifyPropertyChangedImpl : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged<TProp>(Expression<Func<TProp>> expr)
        {
            // Only a member-access body such as () => Name is handled; any other lambda body
            // raises nothing.
            if (!(expr.Body is MemberExpression memberExpr))
                return;

            OnPropertyChanged(memberExpr.Member.Name);
        }

        protected bool SetIfChanged<T>(T newValue, ref T field, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            // Equal values return false without notifying, so assigning the same value twice
            // raises the event once.
            if (EqualityComparer<T>.Default.Equals(field, newValue))
                return false;

            field = newValue;
            // The event is raised before onChanged, so subscribers are notified before the
            // callback runs.
            OnPropertyChanged(propertyName);
            onChanged();
            return true;
        }

        protected bool SetIfChanged<T>(T newValue, ref T field, [CallerMemberName] string propertyName = null)
        {
            return SetIfChanged(newValue, ref field, () => { }, propertyName);
        }
    }
}
