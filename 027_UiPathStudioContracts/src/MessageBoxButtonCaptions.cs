/*
 * Caption text for the Cancel, No, OK and Yes message box buttons.
 */
namespace UiPath.Studio.Contracts
{
    public class MessageBoxButtonCaptions
    {
        public string Cancel { get; set; }
        public string No { get; set; }
        public string Ok { get; set; }
        public string Yes { get; set; }
    }
}
