/*
 * Progress report: the current step, plus a percentage that is null when none is known.
 */
namespace UiPath.Studio.ProjectPackager.Packager.Models;

public sealed class PackingProgress
{
    public StepProgressEnum CurrentStep { get; set; }
    public double? CurrentProgressPercentage { get; set; } = null;
}
