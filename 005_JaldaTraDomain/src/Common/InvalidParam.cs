/*
 * Holds one rejected input as an error code, the field it concerns and the reason, all fixed once
 * through the primary constructor.
 */
namespace JaldaTra.Domain.Common {

    public class InvalidParam(string errorCode, string field, string reason)
    {
        private readonly string _errorCode = errorCode;
        private readonly string _field = field;
        private readonly string _reason = reason;

        public string ErrorCode { get => _errorCode; }

        public string Field { get => _field; }

        public string Reason { get => _reason; }
    }

}
