/*
 * Holds one reader detail, whether it has a keypad, as a settable flag.
 */
namespace JaldaTra.Domain.NetworkModules.Readers
{
    public class ReaderDetailsDto
    {
        private bool _hasKeypad;

        public bool HasKeypad
        {
            get { return _hasKeypad; }
            set { _hasKeypad = value; }
        }
    }
}
