namespace UiPath.Studio.Contracts
{
    public interface ITemplate
    {
        TemplateDisplayPriority DisplayPriority { get; }
        string UniqueId { get; }
        bool IsValid { get; }
        bool IsUserSelectable { get; }

        /// <summary>
        /// Path where project will be created.
        /// </summary>
        string Destination { get; set; }

        /// <summary>
        /// IconKey used to show the template's icon in the Studio UI
        /// </summary>
        string IconKey { get; }
        string TemplateDescription { get; }
        string TemplateName { get; }
        string NewTemplateTitle { get; set; }
        string TemplateLabel { get; }
        string FactoryId { get; }
    }
}
