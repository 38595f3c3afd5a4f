/*
 * Abstract base record that identifies a generated file by its relative path.
 */
namespace UiPath.Studio.Contracts;

public abstract record GeneratedProjectFile(string RelativePath);
