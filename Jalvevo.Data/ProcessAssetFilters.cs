/*
 * Extension methods that narrow a query of process assets by its own key, its asset, its process
 * or its asset type. Each adds a condition only when the id is above zero, and otherwise returns
 * the query unchanged. Calls can therefore be chained, with 0 passed for any criterion the caller
 * wants to skip.
 */
using System.Linq;
using System.Linq.Expressions;
using Jalvevo.Data.Repository;

namespace Jalvevo.Data
{
    public static class ProcessAssetFilters
    {
        public static IQueryable<ProcessAsset> WithId(this IQueryable<ProcessAsset> query, int id)
        {
            // Example: query.WithAsset(3).WithProcess(0) keeps only rows whose AssetId is 3.
            if(id > 0)
                return query.Where(result => result.Id == id);

            return query;
        }

        public static IQueryable<ProcessAsset> WithAsset(this IQueryable<ProcessAsset> query, int id)
        {
            if(id > 0)
                return query.Where(result => result.AssetId == id);

            return query;
        }

        public static IQueryable<ProcessAsset> WithProcess(this IQueryable<ProcessAsset> query, int id)
        {
            if(id > 0)
                return query.Where(result => result.ProcessId == id);

            return query;
        }

        public static IQueryable<ProcessAsset> WithAssetType(this IQueryable<ProcessAsset> query, int id)
        {
            if(id > 0)
                return query.Where(result => result.AssetTypeId == id);

            return query;
        }
    }
}
