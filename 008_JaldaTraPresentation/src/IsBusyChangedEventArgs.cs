namespace JaldaTra.Presentation
{
    /// <summary>
    /// IsBusy has a public setter, so one handler can change the value that later handlers of the
    /// same event see.
    /// </summary>
    public class IsBusyChangedEventArgs : System.EventArgs
    {
        private bool _isBusy;
        /// <summary>
        ///  Initializes a new <c>IsBusyChangedEventArgs</c> object.
        /// </summary>
        /// <param name="isBusy"></param>
        public IsBusyChangedEventArgs(bool isBusy) => IsBusy = isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set => _isBusy = value;
        }
    }
}
