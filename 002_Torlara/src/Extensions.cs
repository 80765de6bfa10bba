namespace Torlara
{
    /// <summary>
    /// Plain-word checks that read left to right in conditions.
    /// </summary>
    internal static class Extensions
    {
        internal static bool IsFalse(this bool value)
        {
            return !value;
        }

        internal static bool IsNotNull(this object value)
        {
            return value != null;
        }
    }
}
