using System.ComponentModel;
using System.Windows;

namespace UiPath.Studio.Contracts
{
    public abstract class EditorWindowBase : StudioWindowBase, IDocumentEditor, IStudioWindow, INotifyPropertyChanged, IInfoBarService
    {
        private readonly IDocumentService _service;

        protected EditorWindowBase(IDocumentService service)
        {
            _service = service;
            _service.DocumentModified += OnDocumentModified;
        }

        /// <summary>
        /// Gets the document encapsulated by this editor
        /// </summary>
        public IDocument Document { get; protected set; }

        /// <summary>
        /// Enables editing for the encapsulated document, starts background services, etc.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Loads the encapsulated document
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Removes all data from the referenced document
        /// </summary>
        public virtual void Unload()
        {
        }

        /// <summary>
        /// Forces the encapsulated document to execute its hard validation algorithm
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// Forces a sync with the underlying datasource
        /// </summary>
        public virtual void EnsureSync()
        {
        }

        public abstract void CloseInfoBar(int? id = null);

        public abstract int ShowInfoBar(InfoBarMessage message);

        /// <summary>
        /// Returns the string used as the display name
        /// </summary>
        public override string DisplayName
        {
            get
            {
                var formattedDisplayName = string.Empty;

                if (Document != null)
                {
                    var shortName = string.Empty;
                    var dirtyString = string.Empty;
                    var readOnlyString = string.Empty;

                    if (Document.DisplayName != null)
                        shortName = Document.DisplayName;

                    if (Document.IsDirty)
                        dirtyString = LocalizationResources.strings.IsDirty_String;

                    if (Document.IsReadOnly)
                        readOnlyString = LocalizationResources.strings.ReadOnly_String;

                    formattedDisplayName = string.Format(LocalizationResources.strings.DisplayName_FormatString,
                        shortName,
                        dirtyString,
                        readOnlyString);
                }

                return formattedDisplayName;
            }
        }

        protected override void OnClose()
        {
            _service.DocumentModified -= OnDocumentModified;
            base.OnClose();
        }

        private void OnDocumentModified(object sender, DocumentEventArgs e)
        {
            if (Document == e.Document)
            {
                OnPropertyChanged(nameof(DisplayName));
                OnPropertyChanged(nameof(Document));
            }
        }

        public virtual int? CurrentInfoBarMessageId { get; }
    }
}
