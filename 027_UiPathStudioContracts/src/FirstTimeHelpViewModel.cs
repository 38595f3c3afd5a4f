using UiPath.Studio.Contracts.BaseClasses;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Bindable state for help content: a show flag plus a hide command and a link command, which are
/// supplied from outside. Every setter passes the new value and the backing field by reference to
/// SetIfChanged from the NotifyPropertyChangedImpl base. That base decides whether to update the
/// field and notify.
/// </summary>
public sealed class FirstTimeHelpViewModel : NotifyPropertyChangedImpl
{
    private bool _shouldShowHelp;
    private ICommand _hideCommand;
    private ICommand _goToLinkCommand;

    [SuppressMessage("Major Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "Called in Command")]
    public bool ShouldShowHelp
    {
        get => _shouldShowHelp;
        set => SetIfChanged(value, ref _shouldShowHelp);
    }

    public ICommand HideCommand
    {
        get => _hideCommand;
        set => SetIfChanged(value, ref _hideCommand);
    }

    public ICommand GoToLinkCommand
    {
        get => _goToLinkCommand;
        set => SetIfChanged(value, ref _goToLinkCommand);
    }
}
