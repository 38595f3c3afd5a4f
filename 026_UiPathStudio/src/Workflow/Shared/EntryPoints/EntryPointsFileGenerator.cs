/*
 * Produces the entry-points JSON for a set of workflow entry points. GenerateContent sorts the
 * entries by file path and maps each to a "process" automation entry point. Each entry point's
 * arguments come from merging the workflow's output and input arguments. A schema is generated
 * from that model and serialized as indented JSON with relaxed escaping. Generate calls
 * GenerateContent and writes the text to a file named propertyName inside destinationFilePath.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.StudioCommon.Expressions;
using UiPath.StudioWeb.StudioCommon.EntryPoints;
using UiPath.StudioWeb.StudioCommon.SapIntegration;
using ExpressionLanguage = UiPath.Project.ExpressionLanguage;

namespace UiPath.Studio.Workflow.Shared.EntryPoints
{
    public class EntryPointsFileGenerator : IEntryPointsFileGenerator
    {
        private readonly IFileSystem _fileSystem;

        public EntryPointsFileGenerator(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public async Task Generate(ICollection<EntryPoint> entryPoints, string destinationFilePath, string propertyName, ExpressionLanguage expressionLanguage)
        {
            var fileContent = await GenerateContent(entryPoints, expressionLanguage);

            // propertyName serves as the file name, so destinationFilePath is treated as a
            // directory.
            var path = _fileSystem.Path.Combine(destinationFilePath, propertyName);

            _fileSystem.File.WriteAllText(path, fileContent);
        }

        public async Task<string> GenerateContent(ICollection<EntryPoint> entryPoints, ExpressionLanguage expressionLanguage)
        {
            // Casts between two ExpressionLanguage enums, relying on their members sharing
            // underlying values.
            var language = (UiPath.StudioCommon.Expressions.ExpressionLanguage)expressionLanguage;
            var literalConverter = StringLiteralConverterFactory.ForLanguage(language);

            // Sorting by FilePath makes the output independent of the collection's order; the
            // UniqueId string becomes each entry point's id.
            var uiAutomation = new UiPathAutomation(
                entryPoints.OrderBy(e => e.FilePath).Select(e =>
                    new UiPathAutomationEntryPoint(e.UniqueId.ToString(),
                        e.FilePath,
                        "process",
                        CreateArgumentsFromWorkflow(e, literalConverter))).ToList(),
                language);

            return JsonSerializer.Serialize(
                EntryPointsSchemaGenerator.GenerateSchema(uiAutomation),
                new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }

        /// <summary>
        /// Outputs are added first as Out, not required, with no default. An input with the same
        /// name replaces that entry as InOut and takes the input's Required, default and tooltip.
        /// Remaining inputs become In. Output names must be unique, since Dictionary.Add throws on
        /// a repeat.
        /// </summary>
        private IReadOnlyCollection<UiPathAutomationArgument> CreateArgumentsFromWorkflow(EntryPoint entryPoint, IStringLiteralConverter literalConverter)
        {
            Dictionary<string, UiPathAutomationArgument> argumentByName = new Dictionary<string, UiPathAutomationArgument>();

            foreach (var workflowArgument in entryPoint.Output)
            {
                argumentByName.Add(workflowArgument.Name, new UiPathAutomationArgument(workflowArgument.Name,
                    workflowArgument.Type.GetTypeSafe(), System.Activities.ArgumentDirection.Out, false, Description: workflowArgument.Tooltip));
            }

            foreach (var inputArgument in entryPoint.Input)
            {
                string defaultValue = inputArgument.DefaultValue;

                var type = inputArgument.Type.GetTypeSafe();
                // Only plain (non-expression) string defaults are rewritten as a string literal of
                // the project's language; expression text and other types pass through unchanged.
                if (defaultValue != null && type == typeof(string) && inputArgument.IsExpression == false)
                {
                    defaultValue = literalConverter.ToExpressionText(defaultValue);
                }

                // A name present in both outputs and inputs marks a bidirectional argument.
                if (argumentByName.ContainsKey(inputArgument.Name))
                {
                    var newArgument = new UiPathAutomationArgument(
                        Name: inputArgument.Name,
                        Type: inputArgument.Type.GetTypeSafe(),
                        Direction: System.Activities.ArgumentDirection.InOut,
                        Required: inputArgument.Required,
                        DefaultValueExpression: defaultValue,
                        Description: inputArgument.Tooltip);

                    argumentByName[inputArgument.Name] = newArgument;
                }
                else
                {
                    argumentByName.Add(
                        inputArgument.Name,
                        new UiPathAutomationArgument(
                            inputArgument.Name, 
                            inputArgument.Type.GetTypeSafe(), 
                            System.Activities.ArgumentDirection.In, 
                            inputArgument.Required, 
                            defaultValue,
                            Description: inputArgument.Tooltip));
                }
            }

            return argumentByName.Values;
        }
    }
}
