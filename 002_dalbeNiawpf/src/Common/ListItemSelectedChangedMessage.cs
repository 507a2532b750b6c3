namespace dalbeNia.wpf.Common
{
    /// <summary>
    /// Represents the case where a <see cref="ListItem{T}"/> was updated
    /// </summary>
    /// <typeparam name="T">The type of the value inside the list item.</typeparam>
    public class ListItemSelectedChangedMessage<T>
    {
        private ListItem<T> _ListItem;

        /// <summary>
        /// The updated `ListItem`.
        /// Notice: the actual `IsSelected` state is accessible from this property
        /// </summary>
        public ListItem<T> ListItem
        {
            // This is the live item, not a snapshot, so IsSelected shows its current state.
            get => _ListItem;
            set => _ListItem = value;
        }
    }
}
