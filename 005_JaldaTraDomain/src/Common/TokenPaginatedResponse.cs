/*
 * Read-only page holder: the constructor fixes the data and both tokens, and only Data can later
 * be replaced, through an object initializer.
 */
namespace JaldaTra.Domain.Common;
public class TokenPaginatedResponse<T>
{
    private readonly string _nextToken;
    private readonly T _data;
    private readonly string _prevPageToken;

    /// <summary>
    /// Order matters: the previous-page token comes before the next-page token.
    /// </summary>
    public TokenPaginatedResponse(T data, string prevPageToken, string nextPageToken)
    {
        _nextToken = nextPageToken;
        _data = data;
        _prevPageToken = prevPageToken;
    }

    public string NextPageToken
    {
        get
        {
            return _nextToken;
        }
    }

    public T Data
    {
        get
        {
            return _data;
        }
        init
        {
            _data = value;
        }
    }

    public string PrevPageToken
    {
        get
        {
            return _prevPageToken;
        }
    }
}
