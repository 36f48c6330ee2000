namespace TextLookup
{
    /// <summary>
    /// STAND-IN for the program's hidden string table, whose data is not part of this project and
    /// is not decoded or replaced here: each lookup returns its id as text (3584 gives "3584").
    /// Control names and resource keys taken from it are therefore the ids themselves.
    /// </summary>
    internal static class ResourceStrings
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
