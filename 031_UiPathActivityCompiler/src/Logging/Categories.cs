/*
 * Exposes log category names as static strings read once from the resource table when the class is
 * first used, so category labels come from localizable resources rather than literals.
 */
namespace UiPath.WorkflowProcessor.Common.Logging
{
    using UiPath.ActivityCompiler.Properties;

    public class Categories
    {
        public static readonly string Initialization = Resources.Categories_Initialization_INITIALIZATION;
        public static readonly string Compiler = Resources.Categories_Compiler_COMPILER;
        public static readonly string Preprocessing = Resources.Categories_Preprocessing_PREPROCESSING;
        public static readonly string GenerateCode = Resources.Categories_GenerateCode_GENERATECODE;
        public static readonly string TemplateMerge = Resources.Categories_TemplateMerge_TEMPLATEMERGE;
    }
}
