/*
 * Helpers for building formatted text content. Parse splits a string containing bold and italic
 * tags into weighted text tokens. GetIcon maps an action-item icon kind to a tinted SVG from the
 * application's pack resources. AddRotateAnimation spins such an icon endlessly. The methods share
 * no state, but the icon methods create WPF elements and read Application.Current resources, so
 * they need a running WPF application.
 */
using System;
using System.Collections.Generic;

using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.InlineText;
using JaldaTra.Application.Common.Wizards;

using System.Windows.Media;
using System.Text.RegularExpressions;
using System.Windows.Media.Animation;
using SharpVectors.Converters;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Common.Controls.FlowDocumentControl
{
    internal sealed class FlowDocumentHelper
    {
        #region Public methods

        /// <summary>
        /// A null icon is ignored. Otherwise any existing render transform is replaced by a fresh
        /// rotation centred on the icon, so the icon turns in place rather than around its top-left
        /// corner.
        /// </summary>
        public void AddRotateAnimation(SvgViewbox icon)
        {
            if (icon == null)
                return;

            var rotate = new RotateTransform();
            icon.RenderTransform = rotate;
            icon.RenderTransformOrigin = new Point(0.5, 0.5);

            var animation = new DoubleAnimation
            {
                From = 0,
                To = 360,
                Duration = TimeSpan.FromSeconds(2),
                RepeatBehavior = RepeatBehavior.Forever
            };

            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);

            Storyboard.SetTarget(animation, icon);
            // This path goes through RenderTransform to the Angle of the RotateTransform, so it
            // only resolves because that transform was assigned above.
            Storyboard.SetTargetProperty(animation, new PropertyPath("RenderTransform.(RotateTransform.Angle)"));

            // One turn takes two seconds and repeats forever. The storyboard is neither returned
            // nor stored, so this method offers no handle to stop the rotation.
            storyboard.Begin();
        }
        /// <summary>
        /// Returns null for None and for any value the switch does not list. Each Permission
        /// variant uses the same artwork as its plain counterpart and differs only in using
        /// OutlineVariantBrush instead of OnSurfaceVariantBrush.
        /// </summary>
        public SvgViewbox GetIcon(ActionItemIconType type)
        {            
            Uri iconType = null;
            Brush color = null;

            switch (type)
            {
                case ActionItemIconType.None:
                    return null;
                case ActionItemIconType.FobWithoutKeys:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/fob.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OnSurfaceVariantBrush");
                    break;
                case ActionItemIconType.PermissionFobWithoutKeys:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/fob.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OutlineVariantBrush");
                    break;
                case ActionItemIconType.LockWithoutKeys:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/lock closed.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OnSurfaceVariantBrush");
                    break;
                case ActionItemIconType.PermissionLockWithoutKeys:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/lock closed.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OutlineVariantBrush");
                    break;
                case ActionItemIconType.Key:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/K5 key.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OnSurfaceVariantBrush");
                    break;
                case ActionItemIconType.PermissionKey:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/K5 key.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OutlineVariantBrush");
                    break;
                case ActionItemIconType.KeyWithoutKeys:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/Key_Empty.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OnSurfaceVariantBrush");
                    break;
                case ActionItemIconType.PermissionKeyWithoutKeys:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/Key_Empty.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OutlineVariantBrush");
                    break;
                case ActionItemIconType.LoadingAnimation:
                    iconType = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/settings.svg");
                    color = (Brush)System.Windows.Application.Current.FindResource("OnSurfaceVariantBrush");
                    break;
            }

            if (iconType != null)
            {
                // If tinting yields nothing, an untinted 18 by 18 viewbox with a 6-unit right
                // margin is built from the same source. A listed type therefore still gets an
                // icon, but without the chosen brush.
                var icon = InlineTextUtilities.TryGetColoredIcon(color, iconType);
                if (icon == null)
                {
                    return new SvgViewbox()
                    {
                        Source = iconType,
                        Height = 18,
                        Width = 18,
                        Margin = new Thickness(0, 0, 6, 0)
                    };
                }

                return icon;
            }

            return null;
        }
        /// <summary>
        /// Produces tokens in source order, with the tags themselves dropped. Text outside tags and
        /// inside italic tags is Normal, and text inside bold tags is Bold. Example: "Hi
        /// &lt;bold&gt;Bob&lt;/bold&gt;!" gives "Hi " Normal, "Bob" Bold and "!" Normal. Empty
        /// input gives an empty list.
        /// </summary>
        public ICollection<FlowDocumentControlToken> Parse(string input)
        {
            // The \k<tag> backreference makes the closing tag match the opening one, and the lazy
            // group stops at the first such close. Singleline lets content span lines. A tag
            // nested inside another stays as literal text within the outer token.
            var regex = new Regex(@"<(?<tag>italic|bold)>(.*?)</\k<tag>>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

            var tokens = new List<FlowDocumentControlToken>();
            var startFrom = 0;

            foreach (Match match in regex.Matches(input))
            {
                // Any text between the end of the previous match and the start of this one is
                // emitted first. Adjacent matches leave no gap, so nothing is added for them.
                if (match.Index > startFrom)
                {
                    var plainText = input.Substring(startFrom, match.Index - startFrom);
                    tokens.Add(new FlowDocumentControlToken(plainText, FlowDocumentControlTokenFontWeight.Normal));
                }

                var fontWeight = match.Groups["tag"].Value;
                if (fontWeight == "bold")
                {
                    // Groups[1] is the content group, because .NET numbers unnamed groups before
                    // named ones.
                    tokens.Add(new FlowDocumentControlToken(match.Groups[1].Value, FlowDocumentControlTokenFontWeight.Bold));
                }
                else
                {
                    tokens.Add(new FlowDocumentControlToken(match.Groups[1].Value, FlowDocumentControlTokenFontWeight.Normal));
                }

                // In the example, the match starts at 3 and is 16 characters long, so startFrom
                // becomes 19 and the trailing "!" is left for the remainder step.
                startFrom = match.Index + match.Length;
            }

            // Add the remaining text (if any) as normal weight token
            if (input.Length > startFrom)
            {
                var remainingText = input.Substring(startFrom, input.Length - startFrom);
                tokens.Add(new FlowDocumentControlToken(remainingText, FlowDocumentControlTokenFontWeight.Normal));
            }

            return tokens;
        }

        #endregion
    }
}
