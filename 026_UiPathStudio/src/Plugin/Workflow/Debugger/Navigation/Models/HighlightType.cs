namespace UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Models
{
    /// <summary>
    /// Controls how a located workflow element is shown when it is selected.
    /// </summary>
    public enum HighlightType
    {
        /// <summary>
        /// Highlight standard with message in incidents list
        /// </summary>
        FullHighlight,

        /// <summary>
        /// Hightlight error with message in incidents list
        /// </summary>
        ErrorFullHighlight,

        /// <summary>
        /// Only focus on the highlight (it will be ignored if document already open or
        /// if the domain does not support focus)
        /// </summary>
        FocusOnly,

        /// <summary>
        /// Focus on the highlight and reset the zoom of the document
        /// (zoom reset will be ignored if the document is already open or the domain
        /// does not support it)
        /// </summary>
        FocusAndResetZoom
    }
}
