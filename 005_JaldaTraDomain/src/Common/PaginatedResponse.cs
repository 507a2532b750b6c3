/*
 * Generic page of results. Data is set only at initialization, while Page, PageSize and TotalCount
 * stay mutable and are not validated.
 */
namespace JaldaTra.Domain.Common {

    public class PaginatedResponse<T>
    {
        private readonly T _data;
        private int _page;
        private int _pageSize;
        private int _totalCount;

        public T Data { get => _data; init => _data = value; }

        public int Page { get => _page; set => _page = value; }

        public int PageSize { get => _pageSize; set => _pageSize = value; }

        public int TotalCount { get => _totalCount; set => _totalCount = value; }
    }

}
