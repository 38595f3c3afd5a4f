#nullable enable

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// An async version of EventHandler{T}.
/// </summary>
/// <param name="args">The arguments that is passed to the event.</param>
public delegate ValueTask AsyncEventHandler<in T>(T args);
