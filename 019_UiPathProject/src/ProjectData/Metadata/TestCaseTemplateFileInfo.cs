/*
 * Template record for test cases that may name a data variation file and a required package; every
 * constructor sets the template type to TestCase.
 */
namespace UiPath.Project.ProjectData.Metadata
{
    using UiPath.Project.Utilities;

    /// <summary>
    /// Class that define test case template file info
    /// </summary>
    public sealed class TestCaseTemplateFileInfo : TemplateFileInfo, IHasDataVariation
    {
        public string DataVariationFilePath { get; set; }

        public Package RequiredPackage { get; set; }

        public TestCaseTemplateFileInfo()
            : base(WorkflowDocumentType.TestCase)
        {
        }

        public TestCaseTemplateFileInfo(string fileName)
            : base(fileName, WorkflowDocumentType.TestCase)
        {
        }

        public TestCaseTemplateFileInfo(string fileName, string dataVariationFilePath)
            : this(fileName)
        {
            this.DataVariationFilePath = dataVariationFilePath;
        }

        public override object Clone()
        {
            // Only FileName and DataVariationFilePath are passed on, so the clone's
            // RequiredPackage is null.
            return new TestCaseTemplateFileInfo(FileName, DataVariationFilePath);
        }
    }
}
