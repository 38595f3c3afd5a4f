using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;

namespace UiPath.Studio.Contracts.Utils
{
    /// <summary>
    /// Един проперти на обект се бинди еднопосочно към проперти на друг обект.
    /// Промените, направени в проперти на източника, се прехвърлят в проперти на целта.
    /// </summary>
    public static class PropertyBinder
    {
        /// <summary>
        /// Бинд на проперти на два обекта. Промените, направени в проперти на source, се прехвърлят в проперти на target.
        /// </summary>
        /// <typeparam name="Src">Src тип.</typeparam>
        /// <typeparam name="Target">Target тип.</typeparam>
        /// <typeparam name="PropType">PropType тип.</typeparam>
        /// <param name="source">Src - обект, за който ще се вързва проперти.</param>
        /// <param name="sourcePropExpr">Name of the source property source => source.PropertyName</param>
        /// <param name="target">Target - обект, за който ще се вързва проперти.</param>
        /// <param name="targetPropExpr">Name of the target property target => target.PropertyName.</param>
        public static void Bind<Src, Target, PropType>(Src source, Expression<Func<Src, PropType>> sourcePropExpr,
                                        Target target, Expression<Func<Target, PropType>> targetPropExpr) where Src : INotifyPropertyChanged
        {
            ArgumentHelper.IsNotNull(nameof(source), source);
            ArgumentHelper.IsNotNull(nameof(sourcePropExpr), sourcePropExpr);
            ArgumentHelper.IsNotNull(nameof(target), target);
            ArgumentHelper.IsNotNull(nameof(targetPropExpr), targetPropExpr);

            source.PropertyChanged -= Source_PropertyChanged;
            source.PropertyChanged += Source_PropertyChanged;

            try
            {
                PropertyInfo pInfo_source = (PropertyInfo)((MemberExpression)sourcePropExpr.Body).Member;
                PropertyInfo pInfo_target = (PropertyInfo)((MemberExpression)targetPropExpr.Body).Member;

                pInfo_target.SetValue(target, pInfo_source.GetValue(source));

                _bindings.Add(new Tuple<INotifyPropertyChanged, PropertyInfo, object, PropertyInfo>(source, pInfo_source, target, pInfo_target));
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Разврързване на обвързаност по Target - обекта.
        /// </summary>
        /// <param name="objectToUnbind">Обектът, който да се разврзвърже от всички останали обекти.</param>
        public static void UnbindTarget(object objectToUnbind)
        {
            _bindings.RemoveAll(x => x.Item3 == objectToUnbind);
        }

        /// <summary>
        /// Разврързване на обвързаност по Src - обекта.
        /// </summary>
        /// <param name="source">Обектът-източник, който да се разврзвърже от всички останали обекти.</param>
        public static void UnbindSource(INotifyPropertyChanged source)
        {
            _bindings.RemoveAll(x => x.Item1 == source);
        }

        /// <summary>
        /// Обвързва източника с целта
        /// </summary>
        /// <param name="sender">Обекта-подател.</param>
        /// <param name="e">Събитието.</param>
        private static void Source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string pName = e.PropertyName;
            foreach (var _oneBinding in _bindings)
            {
                INotifyPropertyChanged source = _oneBinding.Item1;
                PropertyInfo pInfo_source = _oneBinding.Item2;
                object target = _oneBinding.Item3;
                PropertyInfo pInfo_target = _oneBinding.Item4;
                if (source == sender && pInfo_source.Name == pName)
                {
                    pInfo_target.SetValue(target, pInfo_source.GetValue(source));
                }
            }
        }

        /// <summary>
        /// Registered bindings list
        /// </summary>
        static List<Tuple<INotifyPropertyChanged, PropertyInfo, object, PropertyInfo>> _bindings = new List<Tuple<INotifyPropertyChanged, PropertyInfo, object, PropertyInfo>>();
    }

    /// <summary>
    /// Extension methods за PropertyBinder
    /// </summary>
    public static class PropertyBinderExtension
    {
        /// <summary>
        /// Бинд на проперти на два обекта със Src = this. Промените, направени в проперти на source, се прехвърлят в проперти на target.
        /// </summary>
        public static void BindPropertyTo<Src, Target, PropType>(this Src source, Expression<Func<Src, PropType>> sourcePropExpr,
                                              Target target, Expression<Func<Target, PropType>> targetPropExpr) where Src : INotifyPropertyChanged
        {
            ArgumentHelper.IsNotNull(nameof(source), source);
            ArgumentHelper.IsNotNull(nameof(sourcePropExpr), sourcePropExpr);
            ArgumentHelper.IsNotNull(nameof(target), target);
            ArgumentHelper.IsNotNull(nameof(targetPropExpr), targetPropExpr);

            PropertyBinder.Bind(source, sourcePropExpr, target, targetPropExpr);
        }
    }
}
