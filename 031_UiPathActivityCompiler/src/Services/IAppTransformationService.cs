/*
 * Contract that modifies an ActivityBuilder given its workflow document and a logging scope; it
 * returns nothing, so its effect comes only through the objects passed in.
 */
using System.Activities;
using UiPath.ActivityCompiler.Constants;
using UiPath.Studio.ActivitiesInformation.PackageBindings;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Services
{
    internal interface IAppTransformationService
    {
        void Modify(ActivityBuilder builder, IWorkflowDocument workflowDocument, LoggingScope scope);
    }
}
