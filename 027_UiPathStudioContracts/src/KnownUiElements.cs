/*
 * Provides fixed string keys for ribbon groups, ribbon buttons, editor menu items and a tools
 * grid, plus a generator for unique control keys. Each key is an expression-bodied property that
 * returns the same literal on every call. GenerateNewElementKey draws on one process-wide counter
 * shared by all callers.
 */
using System.Threading;

namespace UiPath.Studio.Contracts
{
    public static class KnownUIElements
    {
        /// <summary>
        /// Shared by all threads and starts at zero. It is only changed through Interlocked, so the
        /// first generated key is "Control1".
        /// </summary>
        private static int count;

        public static string DebugGroup => "DebugGroup";
        public static string DebugSettingsGroup => "DebugSettingsGroup";
        public static string DesignTab => "DesignTab";
        public static string ExecuteTab => "ExecuteTab";
        public static string FileGroup => "FileGroup";
        public static string LaunchGroup => "LaunchGroup";
        public static string ValidateGroup => "ValidateGroup";
        public static string DeployGroup => "DeployGroup";
        /// <summary>
        /// Unlike most keys here, this value and WizardsGroup's carry a "Ribbon_" prefix, so
        /// compare against the property's value, not its name.
        /// </summary>
        public static string ImportsGroup => "Ribbon_ImportsGroup";
        public static string WizardsGroup => "Ribbon_WizardsGroup";
        public static string RibbonSaveButton => "RibbonSaveButton";
        public static string DependenciesGroup => "DependenciesGroup";

        public static string CutRibbonButton => "CutRibbonButton";
        public static string CopyRibbonButton => "CopyRibbonButton";
        public static string PasteRibbonButton => "PasteRibbonButton";
        public static string UndoRibbonButton => "UndoRibbonButton";
        public static string RedoRibbonButton => "RedoRibbonButton";
        public static string OpenExcelWorkspaceRibbonButton => "OpenExcelWorkspaceRibbonButton";
        public static string ValidateRibbonButton => "ValidateRibbonButton";
        public static string ExportToExcelRibbonButton => "ExportToExcelRibbonButton";

        public static string BusinessGroup => "BusinessGroup";

        public static string TextComposerMenuItem => "TextComposerMenuItem";
        public static string BlankTextMenuItem => "BlankTextMenuItem";
        public static string NumericEditorMenuItem => "NumericEditorMenuItem";
        public static string ConditionBuilderMenuItem => "ConditionBuilderMenuItem";
        public static string TrueFalseMenuItem => "TrueFalseMenuItem";
        public static string TrueMenuItem => "TrueMenuItem";
        public static string FalseMenuItem => "FalseMenuItem";

        public static string DateTimeEditorMenuItem => "DateTimeEditorMenuItem";
        public static string TodayMenuItem => "TodayMenuItem";

        public static string TimeSpanEditorMenuItem => "TimeSpanEditorMenuItem";
        public static string OffSetEditorMenuItem => "OffSetEditorMenuItem";
        public static string DateOptionsEditorMenuItem => "DateOptionsEditorMenuItem";

        public static string NoOptionsMenuItem => "NoOptionsMenuItem";
        public static string LoadingMenuItem => "LoadingMenuItem";

        public static string ToolsGrid => "ToolsGrid";

        public static string GenerateNewElementKey()
        {
            // Interlocked.Increment makes the increment and read atomic, so concurrent callers
            // never get the same number. After int.MaxValue calls, the counter wraps to negative
            // values.
            return "Control" + Interlocked.Increment(ref count);
        }
    }
}
