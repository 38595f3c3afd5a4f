namespace UiPath.Studio.Contracts.Survey
{
    /// <summary>
    /// Type of the surveys that can be taken by user.
    /// Also defines to what url the redirction is taken.
    /// </summary>
    public enum SurveyType
    {
        CSAT,
        NPS,
    }
}
