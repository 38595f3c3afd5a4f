/*
 * Builds the ribbon by adding tabs, groups, controls and menu items under parent or menu keys. It
 * can also clear a group and add, show or hide dashboard pages.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IRibbonManagementService
    {
        void AddMenuItem(ControlDescription menuItem, string menuKey);

        void AddMenuItems(IEnumerable<ControlDescription> menuItems, string menuKey);

        void AddControl(ControlDescription control, string groupParentKey);

        /// <summary>
        /// When only the group and its parent are given, relativeControlKey is null and the
        /// position is InsertPostion.After.
        /// </summary>
        void AddGroup(GroupDescription description, string parentKey, string relativeControlKey = null,
            InsertPostion insertPostion = InsertPostion.After);

        void ClearGroup(GroupDescription description);

        void AddTab(TabDescription description);

        void AddDashboardPage(DashboardPageDescription description);

        void ShowDashboardPage(string pageKey);

        void HideDashboard();
    }
}
