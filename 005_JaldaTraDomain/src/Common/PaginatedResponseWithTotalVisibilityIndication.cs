/*
 * Adds HasVisibilityToAllItems to the paginated response; it stays false unless a caller sets it.
 */
namespace JaldaTra.Domain.Common {

    public class PaginatedResponseWithTotalVisibilityIndication<T> : PaginatedResponse<T>
    {
        private bool _hasVisibilityToAllItems;

        public bool HasVisibilityToAllItems
        {
            get { return _hasVisibilityToAllItems; }
            set { _hasVisibilityToAllItems = value; }
        }
    }

}
