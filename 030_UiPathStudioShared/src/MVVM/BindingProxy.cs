/*
 * Holds a single bindable Data value, which defaults to null.
 */
using System.Windows;

namespace UiPath.Studio.Shared.MVVM
{
    /// <summary>
    /// Freezable proxy used to get around the fact that the ContextMenu is not part of the Visual Tree => PlacementTarget can be accessed neither through
    /// Relative Source binding nor ElementName binding
    /// </summary>
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable requires this factory for cloning and freezing. It returns a new, empty proxy;
        /// copying Data over is left to the Freezable machinery.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Data.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof (object), typeof (BindingProxy), new UIPropertyMetadata(null));
    }
}
