namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Decouples prompts and templates
    /// </summary>
    public interface IPromptable
    {
        /// <summary>
        /// Determines if prompt was completed successfully.
        /// </summary>
        bool Result { get; }

        /// <summary>
        /// Attempts to handle a prompt
        /// </summary>
        /// <param name="prompt">Prompt instance</param>
        /// <returns>True, if prompter handled the prompt; false otherwise</returns>
        bool TryHandlePrompter(IPrompter prompt);
    }
}
