/*
 * Search box with delayed searching. Typing non-empty text restarts a one-shot timer, and when the
 * timer elapses the search is queued on the UI dispatcher. Enter cancels the timer and searches at
 * once, and clearing the text also searches at once. A search raises a bubbling StartSearch event
 * with the trimmed text, or ClearSearch for blank text, and then runs SearchCommand. The timer
 * exists only between Loaded and Unloaded, and those handlers swap each other so every load cycle
 * gets a new timer.
 */
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using System;
using System.Runtime.CompilerServices;
using System.Timers;
using Timer = System.Timers.Timer;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace UiPath.Studio.Shared.Controls
{
    /// <summary>
    /// Requires ActiproSoftware.Windows.Controls.Ribbon
    /// </summary>
    public sealed partial class SearchControl
    {
        /// <summary>
        /// Default for SearchTextMaxLength when nothing else is set: 1000 characters.
        /// </summary>
        private const int DefaultSearchTextMaxLength = 1000;

        #region fields

        public static readonly DependencyProperty SearchCommandProperty =
            DependencyProperty.Register(nameof(SearchCommand), typeof(ICommand), typeof(SearchControl), new PropertyMetadata(null));

        public static readonly DependencyProperty WatermarkHintProperty =
            DependencyProperty.Register(nameof(WatermarkHint), typeof(string), typeof(SearchControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty SearchTextProperty =
           DependencyProperty.Register(nameof(SearchText), typeof(string), typeof(SearchControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty SearchTextMaxLengthProperty =
            DependencyProperty.Register(nameof(SearchTextMaxLength), typeof(int), typeof(SearchControl), new PropertyMetadata(DefaultSearchTextMaxLength));

        /// <summary>
        /// Bubbling event raised for non-blank text. Its arguments are TextRoutedEventArgs carrying
        /// the trimmed text.
        /// </summary>
        public static readonly RoutedEvent StartSearchEvent = EventManager.RegisterRoutedEvent(nameof(StartSearch), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchControl));

        /// <summary>
        /// Bubbling event raised instead of StartSearch when the text is null, empty or whitespace.
        /// </summary>
        public static readonly RoutedEvent ClearSearchEvent = EventManager.RegisterRoutedEvent(nameof(ClearSearch), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchControl));

        /// <summary>
        /// One-shot delay timer. It is null before the first load and after unload, so every use of
        /// it allows for null.
        /// </summary>
        private Timer _startSearchTimer;
        #endregion

        public int SearchTextMaxLength
        {
            get => (int)GetValue(SearchTextMaxLengthProperty);
            set => SetValue(SearchTextMaxLengthProperty, value);
        }

        /// <summary>
        /// Read only when the timer is created on Loaded, so a change takes effect on the next
        /// load.
        /// </summary>
        public TimeSpan SearchDelay { get; set; } = TimeSpan.FromMilliseconds(200);

        public SearchControl()
        {
            InitializeComponent();

            Loaded += SearchControl_Loaded;

            // fixes problem when focus moves before event is handled https://docs.microsoft.com/en-us/dotnet/api/system.windows.uielement.previewkeydown
            SearchTextBox.PreviewKeyUp += SearchControlEscapeFix.SearchTextBox_PreviewKeyUp;
        }

        private void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            // AutoReset false makes the timer fire once per Start. With the 200 ms default, a
            // burst of keystrokes that keeps restarting it gives one search 200 ms after the last
            // key.
            _startSearchTimer = new Timer(SearchDelay.TotalMilliseconds)
            {
                AutoReset = false
            };
            _startSearchTimer.Elapsed += StartSearchTimer_Elapsed;

            // This allows the search control to be used outside of the ribbon, as for example when it is used in the details view of the Team Development feature
            Loaded -= SearchControl_Loaded;
            // Creating the timer and then listening for Unloaded pairs each timer with exactly one
            // disposal.
            Unloaded += SearchControl_Unloaded;
        }

        private void StartSearchTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, so the search is queued onto the UI
            // dispatcher before it touches dependency properties.
            Dispatcher.InvokeAsync(Search, DispatcherPriority.Normal);
        }

        private void SearchControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Tears down the timer and subscribes to Loaded again, so the control works again if
            // it is loaded a second time.
            _startSearchTimer.Elapsed -= StartSearchTimer_Elapsed;
            _startSearchTimer.Dispose();
            _startSearchTimer = null;

            Unloaded -= SearchControl_Unloaded;
            Loaded += SearchControl_Loaded;
        }

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        public ICommand SearchCommand
        {
            get => (ICommand) GetValue(SearchCommandProperty);
            set => SetValue(SearchCommandProperty, value);
        }

        public string WatermarkHint
        {
            get => (string) GetValue(WatermarkHintProperty);
            set => SetValue(WatermarkHintProperty, value);
        }

        public void ClearSearchText()
        {
            SearchText = string.Empty;
        }

        public void FocusAndSelectTextBox()
        {
            // Queued at ApplicationIdle priority, so it runs only after higher-priority dispatcher
            // work has been processed.
            Dispatcher.BeginInvoke(
                DispatcherPriority.ApplicationIdle,
                (Action)(() =>
                {
                    SearchTextBox.SelectAll();
                    SearchTextBox.Focus();
                }));
        }

        public void FocusTextBox()
        {
            Dispatcher.BeginInvoke(
                DispatcherPriority.ApplicationIdle,
                (Action)(() =>
                {
                    SearchTextBox.Focus();
                }));
        }

        public bool IsCloseButtonVisible => ClearSearchButton.Visibility == Visibility.Visible;

        #region events
        private void ClearSearchButton_Click(object sender, RoutedEventArgs e)
        {
            SearchText = string.Empty;
            SearchTextBox.Focus();
        }

        private void Search()
        {
            // Null is turned into empty, so the later Trim and the command parameter never see
            // null.
            SearchText ??= string.Empty;
            if (!string.IsNullOrWhiteSpace(SearchText)) 
                RaiseStartSearchEvent();
            else 
                RaiseClearSearchEvent();

            // The command runs after the routed event, for both a search and a clear. It receives
            // the untrimmed text and is skipped when it is null or CanExecute(null) is false.
            if (SearchCommand != null && SearchCommand.CanExecute(null)) 
                SearchCommand.Execute(SearchText);
        }

        private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // A pending delayed search is cancelled, so the timer cannot fire a second search
                // after this one.
                if (_startSearchTimer?.Enabled ?? false) 
                    _startSearchTimer.Stop();
                Search();
                e.Handled = true;
            }
        }

        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // We want to start the search right away if the textbox was cleared
            if (string.IsNullOrEmpty(SearchText))
            {
                Search();
            }
            else
            {
                // Stop followed by Start restarts the countdown, so each keystroke pushes the
                // search back by the full delay. Before Loaded the timer is null and nothing is
                // scheduled.
                if (_startSearchTimer?.Enabled ?? false) 
                    _startSearchTimer.Stop();
                _startSearchTimer?.Start();
            }
        }

        public event RoutedEventHandler StartSearch
        {
            add => AddHandler(StartSearchEvent, value);
            remove => RemoveHandler(StartSearchEvent, value);
        }

        public event RoutedEventHandler ClearSearch
        {
            add => AddHandler(ClearSearchEvent, value);
            remove => RemoveHandler(ClearSearchEvent, value);
        }

        private void RaiseStartSearchEvent()
        {
            // Invoke is synchronous. Every caller of Search shown here is already on the
            // dispatcher thread, so the event is raised inline.
            Dispatcher.Invoke(() =>
            {
                // Only the event text is trimmed. For example, "  abc " is raised as "abc", while
                // SearchCommand still gets "  abc ".
                var handler = new TextRoutedEventArgs(StartSearchEvent, SearchText.Trim());
                RaiseEvent(handler);
            });
        }

        private void RaiseClearSearchEvent()
        {
            Dispatcher.Invoke(() =>
            {
                var handler = new RoutedEventArgs(ClearSearchEvent);
                RaiseEvent(handler);
            });
        }

        private void SearchTextBox_SelectAll(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox)?.SelectAll();
        }

        private void SearchTextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tb = sender as System.Windows.Controls.TextBox;
            // While the box lacks keyboard focus, the click is consumed and only gives it focus,
            // so that press does not place the caret.
            if (tb != null && !tb.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                tb.Focus();
            }
        }
        #endregion

    }

    /// <summary>
    /// Routed event arguments that carry the search text to StartSearch handlers.
    /// </summary>
    public class TextRoutedEventArgs : RoutedEventArgs
    {
        public string Text { get; internal set; }

        public TextRoutedEventArgs(RoutedEvent routedEvent, string text) : base (routedEvent)
        {
            Text = text;
        }
    }
}
