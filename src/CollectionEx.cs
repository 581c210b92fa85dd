using System.Collections;
using System.Linq;

namespace Architecture
{
    public static class CollectionEx
    {
        public static bool ContainsType<T>(this IEnumerable items) => items.OfType<T>().Any();
    }
}
