using System.ComponentModel;

namespace UiPath.Shared
{
    /// <summary>
    /// The framework a project is built for. The member name is what project.json stores; the
    /// description is the framework's short moniker. Projects without the field are Legacy.
    /// </summary>
    public enum TargetFramework
    {
        [Description("net45")]
        Legacy = 0,

        [Description("net6.0-windows")]
        Windows = 1,

        [Description("net6.0")]
        Portable = 2,

        [Description("unknown")]
        Unknown = -1,
    }
}
