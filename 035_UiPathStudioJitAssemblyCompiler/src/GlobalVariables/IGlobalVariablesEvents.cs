/*
 * Exposes a single notification, GlobalVariablesChanged, using a plain EventHandler.
 */
using System;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

public interface IGlobalVariablesEvents
{
    event EventHandler GlobalVariablesChanged;
}
