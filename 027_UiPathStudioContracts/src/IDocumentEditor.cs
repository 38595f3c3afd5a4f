/*
 * Defines an editor for one document that is also a Studio window and an info bar host, with Init,
 * Load, Unload, Validate and EnsureSync steps.
 */
using System.ComponentModel;

namespace UiPath.Studio.Contracts
{
    public interface IDocumentEditor : IStudioWindow, INotifyPropertyChanged, IInfoBarService
    {
        IDocument Document { get; }

        void Init();

        void Unload();

        void Load();

        void Validate();

        void EnsureSync();
    }
}
