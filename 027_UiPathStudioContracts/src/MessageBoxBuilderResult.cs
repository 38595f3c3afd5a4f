namespace UiPath.Studio.Contracts
{
    public class MessageBoxBuilderResult
    {
        /// <summary>
        /// Gets or sets the MessageBoxResult result.
        /// </summary>
        public bool? Result { get; set; }

        /// <summary>
        /// Gets or sets whether the checkbox has been checked or not.
        /// </summary>
        public bool CheckboxResult { get; set; }
    }
}
