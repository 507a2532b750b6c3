/*
 * Renders a sequence of styled inline items as the inlines of the Viewer element. Setting
 * StyledContent triggers a change callback that clears Viewer and rebuilds it item by item. Text
 * items become runs that share one base style derived from TextStyle, and icon items become SVG
 * icons. Both kinds look up foreground brushes by resource key in the application's resources.
 */
using dalbeNia.wpf.IxneZo.Common.Controls.InlineText;
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Application.Services;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace dalbeNia.wpf.IxneZo.Common.Controls.InlineText
{
    /// <summary>
    /// Interaction logic for InlineTextControl.xaml
    /// </summary>
    internal partial class InlineTextControl : UserControl
    {
        /// <summary>
        /// Any new value triggers a full rebuild of Viewer, and a null value just leaves it empty.
        /// </summary>
        public static readonly DependencyProperty StyledContentProperty =
            DependencyProperty.Register(nameof(StyledContent), typeof(IEnumerable<StyledInlineItem>), typeof(InlineTextControl), new PropertyMetadata(null, OnStyledContentChanged));

        /// <summary>
        /// There is no change callback, so TextStyle is only read during a rebuild, and the value
        /// it holds when StyledContent is set is the one applied.
        /// </summary>
        public static readonly DependencyProperty TextStyleProperty =
            DependencyProperty.Register(nameof(TextStyle), typeof(Style), typeof(InlineTextControl), new PropertyMetadata(null));

        public InlineTextControl()
        {
            InitializeComponent();
        }

        public IEnumerable<StyledInlineItem> StyledContent
        {
            get => (IEnumerable<StyledInlineItem>)GetValue(StyledContentProperty);
            set => SetValue(StyledContentProperty, value);
        }

        public Style TextStyle
        {
            get => (Style)GetValue(TextStyleProperty);
            set => SetValue(TextStyleProperty, value);
        }

        static void OnStyledContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not InlineTextControl control)
                return;

            control.UpdateStyledContent(e.NewValue as IEnumerable<StyledInlineItem>);
        }

        /// <summary>
        /// A null or empty key returns null without a lookup. A key that is not found, or that
        /// names a resource that is not a Brush, also yields null. The search runs in the
        /// application's resources, not the control's own tree.
        /// </summary>
        static System.Windows.Media.Brush? ResolveBrush(string? resourceKey)
        {
            if (string.IsNullOrEmpty(resourceKey))
                return null;

            return System.Windows.Application.Current.TryFindResource(resourceKey) as System.Windows.Media.Brush;
        }

        public void UpdateStyledContent(IEnumerable<StyledInlineItem>? items)
        {
            // Clearing first makes each call replace the previous content rather than append to
            // it.
            Viewer.Inlines.Clear();
            if (items is null)
            {
                return;
            }

            // The base style is built once per rebuild and shared by every text run.
            var baseStyle = InlineTextUtilities.CreateRunStyle(TextStyle);
            foreach (var item in items)
            {
                // Items of neither kind are skipped.
                switch (item)
                {
                    case StyledTextItem textItem:
                        Viewer.Inlines.Add(InlineTextRenderHelper.RenderTextInline(textItem, baseStyle, ResolveBrush));
                        break;
                    case StyledIconItem iconItem:
                        // TryGetColoredIcon is passed as the icon factory, and the helper falls
                        // back to a plain SvgViewbox if it returns null.
                        Viewer.Inlines.Add(InlineTextRenderHelper.RenderIconInline(iconItem, ResolveBrush, InlineTextUtilities.TryGetColoredIcon));
                        break;
                }
            }
        }
    }
}
