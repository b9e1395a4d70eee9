using System.Globalization;

/// <summary>
/// The table of the program's hidden strings. This is a placeholder, not the hidden text and not a
/// decoder: every key is answered with its own digits (1948857966 gives "1948857966").
/// </summary>
internal static class StringTable
{
    internal static string mi(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    internal static string Get(int id)
    {
        return mi(id);
    }
}
