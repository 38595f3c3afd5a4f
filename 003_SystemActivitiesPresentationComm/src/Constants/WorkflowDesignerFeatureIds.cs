namespace System.Activities.Presentation.Common.Constants {
    /// <summary>Feature ids that the designer provides which host applications can request.</summary>
    public static class WorkflowDesignerFeatureIds {
        /// <summary>Allows for the customization of annotations in the designer.</summary>
        public const string AnnotationCustomization = "AnnotationCustomization";

        /// <summary>Allows the host application to request that the Activity Designers use a custom base style for their visual elements.</summary>
        public const string CustomBaseStyle = "CustomBaseStyle";
    }
}
