/*
 * Serializable holder for a command with its description and shortcut text; DisplayPriority starts
 * as Normal unless set.
 */
using System;
using System.Windows.Input;

namespace UiPath.Studio.Contracts;

[Serializable]
public sealed class EmptyTemplateCommand
{
    public string         Description {get;set;}
    public ICommand       Command {get;set;}
    public string         ShortcutsDescription { get; set; }
    public DisplayPriority DisplayPriority { get; set; } = DisplayPriority.Normal;
}
