/*
 * Pairs a display name with a method name; ToString returns the display name.
 */
namespace UiPath.Studio.Contracts.Connectors
{
    public class ConnectorActivity
    {
        public string DisplayName { get; set; }
        public string MethodName { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
