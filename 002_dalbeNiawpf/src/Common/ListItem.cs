using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;

namespace dalbeNia.wpf.Common
{
    /// <summary>
    /// Represents a wrapper-class around an item in a listbox/combobox.
    /// </summary>
    /// <typeparam name="T">The datatype to supply inside the <see cref="ListItem{T}"/>-instance.</typeparam>
    public class ListItem<T> : ObservableObject
    {
        private readonly IMessenger _messenger;

        private string _DisplayText = string.Empty;

        /// <summary>
        /// Textual representation of the item
        /// </summary>
        public string DisplayText
        {
            get => _DisplayText;
            // Raises no change notification, so a bound view won't refresh after a later change.
            set => _DisplayText = value;
        }

        private bool _IsSelected = false;

        /// <summary>
        /// Determines whether this instance is selected in the UI
        /// </summary>
        public bool IsSelected
        {
            get => _IsSelected;
            set
            {
                _IsSelected = value;
                OnPropertyChanged(nameof(IsSelected));
                // Sends on every set, even with an unchanged value; receivers read the new state
                // from the item itself.
                _messenger.Send(new ListItemSelectedChangedMessage<T> { ListItem = this });
            }
        }

        private T _value;

        /// <summary>
        /// The value to store inside the item
        /// </summary>
        public T Value
        {
            get => _value;
            set => _value = value;
        }

        /// <summary>
        /// Leaves IsSelected false without sending a message.
        /// </summary>
        public ListItem(IMessenger messenger) => _messenger = messenger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListItem{T}"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="displayText">The display text.</param>
        /// <param name="isSelected">if set to <c>true</c> [is selected].</param>
        /// <param name="messenger">The messenger that announces selection changes.</param>
        public ListItem(T value, string displayText, bool isSelected, IMessenger messenger)
        {
            // Must be assigned before IsSelected is set below, because the setter sends through
            // it.
            _messenger = messenger;

            Value = value;
            DisplayText = displayText;
            // Set through the property, so creating an item always sends a selection message, even
            // for false.
            IsSelected = isSelected;
        }
    }
}
