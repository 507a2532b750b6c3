/*
 * Error payload with detail, error code, status, title, type and a list of InvalidParam entries.
 * Only Detail can change after construction.
 */
using System.Collections.Generic;

namespace JaldaTra.Domain.Common {

    public class IxneZoErrorResponse
    {
        private string _detail;
        private readonly string _errorCode;
        private readonly List<InvalidParam> _invalidParams;
        private readonly int _status;
        private readonly string _title;
        private readonly string _type;

        public IxneZoErrorResponse(string detail, string errorCode, List<InvalidParam> invalidParams,  int status, string title, string type)
        {
            Detail = detail;
            _errorCode = errorCode;
            // A null list becomes an empty one, so InvalidParams is never null. A supplied list is
            // kept by reference, so later changes by the caller show here.
            _invalidParams = invalidParams == null ? [] : invalidParams;
            _status = status;
            _title = title;
            _type = type;
        }

        public string Detail { get => _detail; set => _detail = value; }

        public string ErrorCode { get => _errorCode; }

        /// <summary>
        /// The stored list itself is returned, so callers can add or remove entries even though the
        /// field is readonly.
        /// </summary>
        public List<InvalidParam> InvalidParams { get => _invalidParams; }

        public int Status { get => _status; }

        public string Title { get => _title; }

        public string Type { get => _type; }

    }

}
