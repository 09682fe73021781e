/*
 * Narrows an Asset query to one Id when the id is positive; zero or negative ids leave it
 * unfiltered.
 */
using System.Linq;

namespace Jalvevo.Data
{
    public static class AssetFilters
    {
        public static IQueryable<Asset> WithId(this IQueryable<Asset> query, int id)
        {
            if (id > 0)
            {
                return query.Where(result => result.Id == id);
            }
            return query;
        }
    }
}
