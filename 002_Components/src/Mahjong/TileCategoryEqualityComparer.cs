using System.Collections.Generic;

namespace Mahjong
{
    /// <summary>
    /// Tiles are equal when they share a category.
    /// </summary>
    public class TileCategoryEqualityComparer : IEqualityComparer<TilePrettyValue>
    {
        public bool Equals(TilePrettyValue x, TilePrettyValue y) => x.category == y.category;

        public int GetHashCode(TilePrettyValue obj) => (int)obj.category;
    }
}
