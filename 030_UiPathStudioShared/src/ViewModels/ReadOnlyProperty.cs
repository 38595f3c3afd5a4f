/*
 * Holds a name and a value string, both set once in the constructor and read-only afterwards.
 */
namespace UiPath.Studio.Shared.ViewModels
{
    public class ReadOnlyProperty
    {
        public ReadOnlyProperty(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
