/*
 * Generic wrapper exposing one settable Data payload of any type.
 */
namespace JaldaTra.Domain.Common
{
    public class Response<T>
    {
        public T Data { get; set; }
    }
}
