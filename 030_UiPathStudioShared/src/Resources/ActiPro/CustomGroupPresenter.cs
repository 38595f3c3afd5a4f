/*
 * An Actipro ribbon group presenter that keeps the width measured by the base presenter but always
 * reports a height of 73 device-independent units, whatever size is available.
 */
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using System.Windows;

namespace UiPath.Studio.Shared.Resources.ActiPro
{
    public class CustomGroupPresenter : GroupPresenter
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            var size = base.MeasureOverride(availableSize);
            size.Height = 73;
            return size;
        }
    }
}
