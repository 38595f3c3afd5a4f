/*
 * Supplies the intro dialog's welcome text and icon names, and actions to hide it or open linked
 * content.
 */
namespace UiPath.Studio.Shell.Intro
{
    public interface IIntroService
    {
        string WelcomeMessage { get; }

        string IntroductionLogoIconName { get; }

        string TutorialsLogoIconName { get; }

        string AcademyLogoIconName { get; }

        void HideIntroDialog(bool doNotShowAgain = false);

        void OpenAcademy();

        void OpenIntroductionVideo();

        void OpenTutorialsPage();
    }
}
