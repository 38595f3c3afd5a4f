/*
 * Derives names from project and package data: a core assembly name that is usable as a file name,
 * and id-version keys for design-time metadata.
 */
using System;
using System.IO;
using UiPath.NuGet;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils;

public static class JITUtilities
{
    public static string GenerateAssemblyName(string projectName)
    {
        // Example: "My:Proj" becomes "My_Proj.Core" where ':' is an invalid file-name character.
        string text = projectName + ".Core";
        char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
        foreach (char c in invalidFileNameChars)
            text = text.Replace(c, '_');
        return text;
    }

    public static string DesignTimeMetadataDependency(ProjectPackage parentDependency)
    {
        return parentDependency.Id + "-" + parentDependency.Version;
    }

    public static string DesignTimeMetadataDependency(Package package)
    {
        return package.Id + "-" + package.Version;
    }
}
