using System.Threading.Tasks;

namespace UiPath.Studio.Shell.Services.Interfaces
{
    /// <summary>
    /// Shows surveys to the user.
    /// </summary>
    public interface ISurveyService
    {
        /// <summary>
        /// Checks if the conditions for a CSAT/NPS survey are met and shows the survey.
        /// </summary>
        Task TryShowInProductSurveyAsync();
    }
}
