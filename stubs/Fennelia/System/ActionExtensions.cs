// Replacement for the maker's framework delegate helpers (they live in the System namespace): invoke when not null.
namespace System
{
    public static class ActionExtensions
    {
        public static void SafeInvoke(this Action action)
        {
            action?.Invoke();
        }

        public static void SafeInvoke<T>(this Action<T> action, T value)
        {
            action?.Invoke(value);
        }
    }
}
