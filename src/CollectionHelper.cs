using System.Collections.Generic;
using System.Linq;

internal static class CollectionHelper
{
    /// <summary>Whether the collection is there and holds at least one item.</summary>
    internal static bool HasAny<T>(IEnumerable<T> items)
    {
        return items != null && items.Any();
    }
}
