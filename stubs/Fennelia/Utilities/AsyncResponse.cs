// Replacement for the maker's framework result of an asynchronous job: success flag and value.
namespace Fennelia.Utilities
{
    public class AsyncResponse<T>
    {
        public bool Success { get; }
        public T Value { get; }

        public AsyncResponse(bool success, T value, string message = "")
        {
            Success = success;
            Value = value;
        }
    }
}
