/*
 * Pairs a list of items with a NextToken string for continuation.
 */
using System.Collections.Generic;

namespace JaldaTra.Domain.Common
{
    public class TokenPagedResult<T>
    {
        public List<T> Data { get; set; }
        public string NextToken { get; set; }
    }
}
