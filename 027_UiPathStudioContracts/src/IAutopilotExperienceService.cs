using System;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Allows external consumers to switch between Autopilot experiences.
    /// </summary>
    public interface IAutopilotExperienceService
    {
        /// <summary>
        /// Gets the current Autopilot experience.
        /// </summary>
        AutopilotExperience Experience { get; }

        /// <summary>
        /// Gets whether the panel banner has been dismissed.
        /// </summary>
        bool IsPanelBannerDismissed { get; }

        /// <summary>
        /// Sets the Autopilot experience to the specified value.
        /// </summary>
        void SetExperience(AutopilotExperience experience);

        /// <summary>
        /// Dismisses the panel banner so it won't show again.
        /// </summary>
        void DismissPanelBanner();

        /// <summary>
        /// Occurs when the Autopilot experience changes.
        /// </summary>
        event EventHandler ExperienceChanged;
    }
}
