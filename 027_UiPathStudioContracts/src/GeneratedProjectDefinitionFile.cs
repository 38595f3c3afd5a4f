/*
 * A generated project definition file whose edit scope defaults to EditProjectScopes.ProjectFile.
 */
namespace UiPath.Studio.Contracts;

public sealed record GeneratedProjectDefinitionFile(string RelativePath, EditProjectScopes EditScope = EditProjectScopes.ProjectFile) : GeneratedProjectFile(RelativePath);
