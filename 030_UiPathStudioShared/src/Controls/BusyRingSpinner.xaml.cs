/*
 * Backs a busy ring spinner with three dependency properties, IsSpinning, PrimaryBrush and
 * SecondaryBrush, which styles and bindings can set; the CLR properties only wrap GetValue and
 * SetValue on them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Controls
{
    /// <summary>
    /// Interaction logic for the busy ring spinner control
    /// </summary>
    public partial class BusyRingSpinner : UserControl
    {
        public BusyRingSpinner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// IsSpinning defaults to true, so a spinner placed without setting it reports spinning;
        /// the two brush properties register no default and stay null until set.
        /// </summary>
        public static readonly DependencyProperty IsSpinningProperty = DependencyProperty.Register("IsSpinning", typeof(bool), typeof(BusyRingSpinner), new PropertyMetadata(true));
        public static readonly DependencyProperty SecondaryBrushProperty = DependencyProperty.Register("SecondaryBrush", typeof(Brush), typeof(BusyRingSpinner));
        public static readonly DependencyProperty PrimaryBrushProperty = DependencyProperty.Register("PrimaryBrush", typeof(Brush), typeof(BusyRingSpinner));

        public bool IsSpinning
        {
            get => (bool)GetValue(IsSpinningProperty);
            set => SetValue(IsSpinningProperty, value);
        }

        public Brush SecondaryBrush
        {
            get => (Brush)GetValue(SecondaryBrushProperty);
            set => SetValue(SecondaryBrushProperty, value);
        }

        public Brush PrimaryBrush
        {
            get => (Brush)GetValue(PrimaryBrushProperty);
            set => SetValue(PrimaryBrushProperty, value);
        }
    }
}
