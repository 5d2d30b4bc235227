// Replacement for the maker's framework result of an asynchronous job: success flag, value and message.
namespace Fennelia.Utilities
{
    public class AsyncResponse<T>
    {
        public bool Success { get; }
        public T Value { get; }
        public string Message { get; }

        public AsyncResponse(bool success, T value, string message = "")
        {
            Success = success;
            Value = value;
            Message = message;
        }
    }
}
