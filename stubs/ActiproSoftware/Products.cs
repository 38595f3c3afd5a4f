// Stand-in for the control suite's product classes (ActiproSoftware.Products.*): licence registration
// and each product's string resources with their custom overrides.
namespace ActiproSoftware.Products
{
    public static class ActiproLicenseManager
    {
        /// <summary>The stand-in holds no licence: it records nothing and unlocks nothing.</summary>
        public static void RegisterLicense(string licensee, string licenseKey)
        {
        }
    }

    /// <summary>One product's custom strings, each replacing the default text of its id.</summary>
    internal class StringResources
    {
        private readonly Dictionary<string, string> _custom = new();

        /// <summary>
        /// The stub only stores the string and nothing reads it back, so no displayed text changes;
        /// the suite's SetCustomString makes its controls show the custom text for that id instead
        /// of the default.
        /// </summary>
        public void SetCustomString(string id, string value)
        {
            lock (_custom)
            {
                _custom[id] = value;
            }
        }

    }
}

namespace ActiproSoftware.Products.Docking { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Editors { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Grids { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.MicroCharts { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Navigation { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Shell { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Ribbon { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Shared { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.SyntaxEditor { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.SyntaxEditor.Addons.DotNet { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.SyntaxEditor.Addons.Xml { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Text { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Text.Addons.DotNet { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Text.Addons.Xml { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Text.LLParser { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
namespace ActiproSoftware.Products.Views { public static class SR { private static readonly StringResources Strings = new(); public static void SetCustomString(string id, string value) => Strings.SetCustomString(id, value); } }
