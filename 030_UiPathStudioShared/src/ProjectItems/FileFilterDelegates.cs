using UiPath.Studio.Activities.Contracts;
using UiPath.Studio.Activities.Contracts.Enums;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Enums;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Shared.Analytics.Contracts;

namespace UiPath.Studio.Shared.ProjectItems
{
    // true - it was chosen, false - it was not chosen
    public delegate bool FileFilter(string filePath);

    // true - it was chosen, false - it was not chosen
    public delegate bool FolderFilter(string folderPath);
}
