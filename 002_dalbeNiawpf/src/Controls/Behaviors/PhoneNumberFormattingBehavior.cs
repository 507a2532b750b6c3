/*
 * This behavior limits a TextBox to phone-number input and reformats its text through a formatting
 * service after each change. Typed characters are filtered at the preview-text stage, which allows
 * digits and one leading '+'. Backspace or Delete next to a space removes just that space, and
 * TextChanged replaces the text with the service's formatted form. The _isFormatting flag marks
 * the behavior's own writes to Text, so the TextChanged they raise is skipped instead of
 * reformatting again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.Controls.Behaviors
{
    public class PhoneNumberFormattingBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// This is resolved from ServiceLocator in OnAttached, and OnTextChanged relies on it being
        /// set there.
        /// </summary>
        private IPhoneNumberFormattingService _formattingService;
        private bool _isFormatting;

        /// <summary>
        /// Marking the event handled drops the typed character before it reaches the text.
        /// </summary>
        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char inputChar = e.Text[0];

            if (char.IsDigit(inputChar))
            {
                e.Handled = false;
            }
            else if (inputChar == '+' && sender is TextBox textBox)
            {
                // For example, text "5551234" with the caret at 0 and no '+' accepts '+', but the
                // same text with the caret at 3 rejects it.
                bool isTextEmpty = string.IsNullOrEmpty(textBox.Text);
                bool cursorAtStart = textBox.SelectionStart == 0;
                bool containsPlus = textBox.Text.Contains('+');

                // Only allow '+' if text is empty or cursor at start, and there's no existing '+'
                e.Handled = !((isTextEmpty || cursorAtStart) && !containsPlus);
            }
            else
            {
                e.Handled = true;
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            _formattingService = ServiceLocator.GetService<IPhoneNumberFormattingService>();
            AssociatedObject.TextChanged += OnTextChanged;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
            AssociatedObject.PreviewTextInput += OnPreviewTextInput;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.TextChanged -= OnTextChanged;
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                HandleSpaceDeletion(sender as TextBox, e);
            }
        }

        private void HandleSpaceDeletion(TextBox textBox, KeyEventArgs e)
        {
            if (textBox is null)
            {
                return;
            }

            string text = textBox.Text;
            int cursorPos = textBox.SelectionStart;

            // For example, with "555 123" and the caret at 4, Backspace removes index 3 and leaves
            // the caret at 3. Handling the key suppresses the TextBox's default deletion.
            if (e.Key == Key.Back && cursorPos > 0 && text[cursorPos - 1] == ' ')
            {
                RemoveSpaceAt(textBox, cursorPos - 1, cursorPos - 1);
                e.Handled = true;
            }
            else if (e.Key == Key.Delete && cursorPos < text.Length && text[cursorPos] == ' ')
            {
                RemoveSpaceAt(textBox, cursorPos, cursorPos);
                e.Handled = true;
            }
        }

        private void RemoveSpaceAt(TextBox textBox, int spaceIndex, int newCursorPosition)
        {
            // The flag makes OnTextChanged skip this write, so the service does not reformat right
            // away and put the space back.
            _isFormatting = true;
            textBox.Text = textBox.Text.Remove(spaceIndex, 1);
            textBox.SelectionStart = newCursorPosition;
            _isFormatting = false;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isFormatting)
            {
                return;
            }

            TextBox textBox = (TextBox)sender;
            string currentText = textBox.Text;
            int currentCaretPosition = textBox.SelectionStart;

            _isFormatting = true;

            try
            {
                string formatted = _formattingService.FormatPhoneNumber(currentText);
                
                if (formatted != currentText)
                {
                    textBox.Text = formatted;
                    
                    // The caret shifts by however much formatting changed the length. For example,
                    // if "5551" with the caret at 4 comes back as "555 1", the caret moves to 5.
                    // Min and Max then clamp it to the range from 0 to the formatted length.
                    int lengthDifference = formatted.Length - currentText.Length;
                    int newCaretPosition = Math.Min(currentCaretPosition + lengthDifference, formatted.Length);
                    textBox.SelectionStart = Math.Max(0, newCaretPosition);
                }
            }
            finally
            {
                // Resetting the flag in finally means a throwing service call does not leave later
                // changes skipped for good.
                _isFormatting = false;
            }
        }
    }
}
