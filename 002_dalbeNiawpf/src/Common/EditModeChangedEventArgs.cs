using System;

namespace dalbeNia.wpf.Common
{
    /// <summary>
    /// Class EditModeChangedEventArgs.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class EditModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor, so every handler of one event sees the same value even if
        /// the sender's mode changes again.
        /// </summary>
        private readonly bool _newIsInEditModeValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditModeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="newIsInEditModeValue"> The new is in edit mode value. </param>
        public EditModeChangedEventArgs(bool newIsInEditModeValue)
        {
            _newIsInEditModeValue = newIsInEditModeValue;
        }

        /// <summary>
        /// Gets the new is in edit mode value.
        /// </summary>
        /// <value> The new is in edit mode value. </value>
        public bool NewIsInEditModeValue => _newIsInEditModeValue;
    }
}
