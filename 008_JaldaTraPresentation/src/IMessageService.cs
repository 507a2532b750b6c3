namespace JaldaTra.Presentation
{
    /// <summary>
    /// Service for handling error messages in the application.
    /// </summary>
    public interface IMessageService
    {
        /// <summary>
        /// Shows an error message to the user interface.
        /// </summary>
        /// <param name="errorText">The text to be displayed.</param>
        void ShowError(string errorText);

        /// <summary>
        /// Shows an error message to the user interface.
        /// </summary>
        /// <param name="errorText">The text to be displayed.</param>
        /// <param name="detailedErrorText">Additional error text to be logged.</param>
        void ShowError(string errorText, string detailedErrorText);

        /// <summary>
        /// Shows a message to the user interface.
        /// </summary>
        /// <param name="message">The message text for showing.</param>
        /// <param name="details">Additional details of the message.</param>
        /// <param name="acceptButton">The accept button name.</param>
        void ShowMessage(string message, string details, string acceptButton);
    }
}
