/*
 * A single-slot message bar: ShowMessage copies a message's text, icon key, close-button flag and
 * command description into dependency properties, makes the bar visible and returns a fresh id.
 * Each new message replaces the previous one. Hide with an id closes the bar only if that id is
 * still current, so code holding an older message's id cannot close a newer one; Hide with no id,
 * as the close button uses, always closes it.
 */
using System.Windows;
using System.Windows.Controls;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Controls
{
    public partial class InfoBar : UserControl, IInfoBar
    {
        /// <summary>
        /// The first id issued is 0; each ShowMessage call increments the counter.
        /// </summary>
        private int _idGenerator = 0;

        public InfoBar()
        {
            this.InitializeComponent();
        }

        public ActionControlDescription CommandDescription
        {
            get => (ActionControlDescription)GetValue(CommandDescriptionProperty);
            set => SetValue(CommandDescriptionProperty, value);
        }

        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message),
            typeof(string), typeof(InfoBar), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandDescriptionProperty = DependencyProperty.Register(nameof(CommandDescription),
            typeof(ActionControlDescription), typeof(InfoBar), new PropertyMetadata(null));

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        /// <summary>
        /// Null while the bar is hidden; set to the id of the message most recently shown.
        /// </summary>
        public int? CurrentMessageId { get; private set; } = null;

        public void Hide(int? id = null)
        {
            // Example: show A returns 0 and show B returns 1; Hide(0) then does nothing because
            // the current id is 1, while Hide(1) or Hide() collapses the bar and clears the id.
            if (CurrentMessageId == id || id == null)
            {
                Visibility = Visibility.Collapsed;
                CurrentMessageId = null;
            }
        }

        public int ShowMessage(InfoBarMessage message)
        {
            CommandDescription = message.CommandDescription;
            Message = message.Content;
            HasCloseButton = message.HasCloseButton;
            IconKey = message.IconKey;
            Visibility = Visibility.Visible;
            // Post-increment: the returned id is the counter value before it is advanced.
            return (int)(CurrentMessageId = _idGenerator++);
        }

        public bool HasCloseButton
        {
            get => (bool)GetValue(HasCloseButtonProperty);
            set => SetValue(HasCloseButtonProperty, value);
        }

        public static readonly DependencyProperty HasCloseButtonProperty = DependencyProperty.Register(nameof(HasCloseButton),
            typeof(bool), typeof(InfoBar), new PropertyMetadata(true));

        public string IconKey
        {
            get => (string)GetValue(IconKeyProperty);
            set => SetValue(IconKeyProperty, value);
        }

        public static readonly DependencyProperty IconKeyProperty = DependencyProperty.Register(nameof(IconKey),
            typeof(string), typeof(InfoBar), new PropertyMetadata(null));

        private void CloseButtonClick(object sender, RoutedEventArgs e) => Hide();
    }
}
