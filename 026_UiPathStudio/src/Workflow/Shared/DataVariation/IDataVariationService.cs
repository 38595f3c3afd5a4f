using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Contracts.WorkflowHandling;
using UiPath.Studio.Plugin.Workflow.Contracts.Project.ProjectItems;
using UiPath.Studio.Plugin.Workflow.Testing.DataVariation;
namespace UiPath.Studio.Workflow.Shared.DataVariation
{
   public interface IDataVariationService
   {
      /// <summary>
      /// Creates a new data variation source using the data provided.
      /// </summary>
      /// <param name="dataVariationModel">The model containing the data suplied by the user .</param>
      /// <returns>The new created data variation source file reference.</returns>
      IDataVariationSource GetNewDataVariationSource(DataVariationModel dataVariationModel);

      /// <summary>
      /// Gets an <see cref="IDataVariationSource"/> for the specified path.
      /// </summary>
      /// <param name="dataVariationPath">Data variation's path.</param>
      /// <returns>An <see cref="IDataVariationSource"/> depending on the data variation type.</returns>
      IDataVariationSource GetDataVariationSource(string dataVariationPath);

      /// <summary>
      /// Copies a test data variation source to a specific folder in project.
      /// </summary>
      /// <param name="source">Test Data Variation source file.</param>
      /// <param name="targetDataVariation">Full path of Test Data Variation target file on disk and add it as child to the project.</param>
      /// <returns>The new copied data variation source file path.</returns>
      string AddDataVariation(IDataVariationSource source, string targetDataVariation = null);

      /// <summary>
      /// Removes a data variation from the project and deletes the corresponding file from the project.
      /// </summary>
      /// <param name="dataVariationPath">The path of the data variation that needs to be removed.</param>
      /// <returns>Whether the data variation was removed or not.</returns>
      bool RemoveDataVariation(IProject project, string dataVariationPath);

      /// <summary>
      /// Gets the data table containing all the data test cases.
      /// </summary>
      /// <param name="project">Parent <see cref="IProject"/> that the test cases</param>
      /// <param name="testCaseFileProjectItem">Selected test case file project item</param>
      /// <returns>The <see cref="DataTable"/> object containing the data test cases.</returns>
      DataTable GetDataVariationTable(IProject project, ITestCaseFileProjectItem testCaseFileProjectItem);

      /// <summary>
      /// Looks up a data variation by a path relative to the project, unlike the full paths taken
      /// elsewhere.
      /// </summary>
      DataVariationSource GetDataVariation(string dataVariationRelativePath);

      /// <summary>
      /// Removes stale references to a data variation file relative to the given destination.
      /// </summary>
      void CleanOldDataVariationReferences(string destination, string dataVariationFilePath);

      /// <summary>
      /// Derives the workflow arguments to add from the columns of a data variation source.
      /// </summary>
      Task<IEnumerable<WorkflowArgumentAddRequest>> ExtractArguments(IDataVariationSource dataVariationSource);

      /// <summary>
      /// Same as the overload above, but builds argument expressions for the given expression
      /// language.
      /// </summary>
      Task<IEnumerable<WorkflowArgumentAddRequest>> ExtractArguments(IDataVariationSource dataVariationSource, ExpressionLanguage expressionLanguage);

      /// <summary>
      /// Reads the model stored for an existing data variation so it can be shown or edited again.
      /// </summary>
      DataVariationModel GetModel(string dataVariationPath);
   }
}
