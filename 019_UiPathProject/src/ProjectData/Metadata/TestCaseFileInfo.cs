/*
 * Test case file record carrying editing status, a data variation file, execution template
 * settings and dependencies, with enums serialized by name. The two shortest constructors each
 * generate a new TestCaseId, and the longer constructors chain through them, adding the data
 * variation path and then the template settings.
 */
namespace UiPath.Project.ProjectData.Metadata
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class that define test case file info
    /// </summary>
    public sealed class TestCaseFileInfo : ProjectFileInfo, IHasEditingStatus, IHasDataVariation, IHasExecutionTemplate
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public EditingStatus EditingStatus { get; set; }

        public Guid TestCaseId { get; set; }

        public string DataVariationFilePath { get; set; }

        public string ExecutionTemplatePath { get; set; }

        public List<Guid> DependentTestCaseIds { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public TestCaseType TestCaseType { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ExecutionTemplateType? ExecutionTemplateType { get; set; }

        /// <summary>
        /// Null means no isolation setting is recorded, which is different from false.
        /// </summary>
        public bool? ExecutionTemplateInvokeIsolated { get; set; }

        public TestCaseFileInfo()
        {
            // Each instance starts with its own new id, so code that needs a stored id must assign
            // it afterwards.
            TestCaseId = Guid.NewGuid();
        }

        public TestCaseFileInfo(string fileName)
            : base(fileName)
        {
            TestCaseId = Guid.NewGuid();
        }

        public TestCaseFileInfo(string fileName, string dataVariationFilePath)
            : this(fileName)
        {
            this.DataVariationFilePath = dataVariationFilePath;
        }

        public TestCaseFileInfo(string fileName, string dataVariationFilePath, string executionTemplatePath, ExecutionTemplateType? executionTemplateType, bool? executionTemplateInvokeIsolated)
            : this(fileName, dataVariationFilePath)
        {
            this.ExecutionTemplatePath = executionTemplatePath;
            this.ExecutionTemplateType = executionTemplateType;
            this.ExecutionTemplateInvokeIsolated = executionTemplateInvokeIsolated;
        }

        public override object Clone()
        {
            // The copy is built through the constructors, so it gets a fresh TestCaseId and leaves
            // EditingStatus, DependentTestCaseIds and TestCaseType at their defaults.
            return new TestCaseFileInfo(FileName, DataVariationFilePath, ExecutionTemplatePath, ExecutionTemplateType, ExecutionTemplateInvokeIsolated);
        }
    }
}
