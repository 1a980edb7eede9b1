namespace Helpers
{
    /// <summary>
    /// The decompiled files hide their strings behind ids. They are not decoded here: each id
    /// gives a visible placeholder such as "[144]".
    /// </summary>
    internal static class StringLookup
    {
        public static string Get(int id)
        {
            return "[" + id + "]";
        }
    }
}
