/*
 * A user control that displays wait text with a trailing symbol repeated one, two or three times.
 * Setting WaitSymbol fills the WaitOne, WaitTwo and WaitThree strings with one, two and three
 * copies of that symbol. Changing WaitText or TextBlockStyle measures the text plus three symbols
 * in a throwaway TextBlock and fixes MainGrid's width to that result.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    /// <summary>
    /// Interaction logic for ThreeDotsWaitControl.xaml
    /// </summary>
    internal partial class ThreeDotsWaitControl : UserControl
    {
        /// <summary>
        /// A change to WaitText triggers a width recalculation through OnWaitTextChanged.
        /// </summary>
        public static readonly DependencyProperty WaitTextProperty = DependencyProperty.Register("WaitText", typeof(string), typeof(ThreeDotsWaitControl), new PropertyMetadata(null, OnWaitTextChanged));
        /// <summary>
        /// IsFinished has no change callback, so this class only stores the value.
        /// </summary>
        public static readonly DependencyProperty IsFinishedProperty = DependencyProperty.Register("IsFinished", typeof(bool), typeof(ThreeDotsWaitControl), new PropertyMetadata(false));
        public static readonly DependencyProperty TextBlockStyleProperty = DependencyProperty.Register("TextBlockStyle", typeof(Style), typeof(ThreeDotsWaitControl), new PropertyMetadata(null, OnTextBlockStyleChanged));
        /// <summary>
        /// The default "." agrees with the defaults of the three WaitOne/WaitTwo/WaitThree
        /// properties below, which are one, two and three copies of it.
        /// </summary>
        public static readonly DependencyProperty WaitSymbolProperty = DependencyProperty.Register("WaitSymbol", typeof(string), typeof(ThreeDotsWaitControl), new PropertyMetadata(".", OnWaitSymbolChanged));
        /// <summary>
        /// WaitOne, WaitTwo and WaitThree can be set directly, but any later WaitSymbol change
        /// overwrites all three.
        /// </summary>
        public static readonly DependencyProperty WaitOneProperty = DependencyProperty.Register("WaitOne", typeof(string), typeof(ThreeDotsWaitControl), new PropertyMetadata("."));
        public static readonly DependencyProperty WaitTwoProperty = DependencyProperty.Register("WaitTwo", typeof(string), typeof(ThreeDotsWaitControl), new PropertyMetadata(".."));
        public static readonly DependencyProperty WaitThreeProperty = DependencyProperty.Register("WaitThree", typeof(string), typeof(ThreeDotsWaitControl), new PropertyMetadata("..."));

        public ThreeDotsWaitControl()
        {
            InitializeComponent();
        }

        public string WaitText
        {
            get { return (string)GetValue(WaitTextProperty); }
            set { SetValue(WaitTextProperty, value); }
        }

        public string WaitSymbol
        {
            get { return (string)GetValue(WaitSymbolProperty); }
            set { SetValue(WaitSymbolProperty, value); }
        }

        public bool IsFinished
        {
            get { return (bool)GetValue(IsFinishedProperty); }
            set { SetValue(IsFinishedProperty, value); }
        }

        public string WaitOne
        {
            get { return (string)GetValue(WaitOneProperty); }
            set { SetValue(WaitOneProperty, value); }
        }

        public string WaitTwo
        {
            get { return (string)GetValue(WaitTwoProperty); }
            set { SetValue(WaitTwoProperty, value); }
        }

        public Style TextBlockStyle
        {
            get { return (Style)GetValue(TextBlockStyleProperty); }
            set { SetValue(TextBlockStyleProperty, value); }
        }

        public string WaitThree
        {
            get { return (string)GetValue(WaitThreeProperty); }
            set { SetValue(WaitThreeProperty, value); }
        }

        private static void OnWaitTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ThreeDotsWaitControl control)
            {
                control.UpdateGridWidth();
            }
        }

        private static void OnWaitSymbolChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ThreeDotsWaitControl control)
            {
                // A null symbol makes all three strings empty. For example, "*" gives "*", "**"
                // and "***", and "ab" gives "ab", "abab" and "ababab".
                control.WaitOne = e.NewValue != null ? e.NewValue.ToString() ?? string.Empty : string.Empty;
                control.WaitTwo = e.NewValue != null ? e.NewValue.ToString() + e.NewValue?.ToString() : string.Empty + string.Empty;
                control.WaitThree = e.NewValue != null ? e.NewValue.ToString() + e.NewValue?.ToString() + e.NewValue?.ToString() : string.Empty + string.Empty + string.Empty;
            }
        }

        /// <summary>
        /// A new style can change font metrics, so the width is measured again.
        /// </summary>
        private static void OnTextBlockStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ThreeDotsWaitControl control)
            {
                control.UpdateGridWidth();
            }
        }

        private void UpdateGridWidth()
        {
            // The measured string is the widest state, the text plus three symbols. With WaitText
            // "Loading" and the default ".", it measures "Loading...".
            var temp = new TextBlock { Text = WaitText + WaitSymbol + WaitSymbol + WaitSymbol, Style = TextBlockStyle };
            // An unbounded available size lets the TextBlock report its natural single-line width
            // without being constrained.
            temp.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Only the width is pinned. The grid's height is left to layout.
            MainGrid.Width = temp.DesiredSize.Width;
        }

    }
}
