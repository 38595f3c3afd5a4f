/*
 * Progress steps reported while packing, and the ways a project version update can be applied.
 */
namespace UiPath.Studio.ProjectPackager.Packager.Models
{
    public enum StepProgressEnum
    {
        Started = 0,
        Finished = 1,
        /// <summary>
        /// Only Started and Finished have explicit values, so StartCompilation is 2 and each later
        /// member adds one.
        /// </summary>
        StartCompilation,
        Compiling,
        FinishedCompilation,
        StartBuild,
        FinishedBuild,
        StartSigning,
        FinishedSigning,
        StartRestore,
        FinishRestore,
        StartSigningAssemblies,
        FinishedSigningAssemblies,
    }

    public enum UpdateProjectVersionEnum
    {
        /// <summary>
        /// Values start at 1, so default(UpdateProjectVersionEnum) is 0 and matches no member.
        /// </summary>
        PersistOnly = 1,
        PersistAndRestore = 2,
        ToNextPatch,
        ToNextMinor
    }
}
