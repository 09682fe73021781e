namespace Jalvevo.Data
{
    using Jalvevo.Data.Repository;
    using System;
    using System.Data;
    using System.Linq;


    /// <summary>
    /// Reads go through _context, while each save opens its own DataContext, so reads and writes
    /// never share change tracking.
    /// </summary>
    public class ProcessAssetRepository : IProcessAssetRepository, IDisposable
    {
        private Repository.DataContext _context = new Repository.DataContext();


        public ProcessAssetRepository()
        {

        }

        public ProcessAssetRepository(Repository.DataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Save the Value-object into data-base (if it's new object insert else update)
        /// </summary>
        /// <param name="model">The Value-object which you want to save in Data-Base</param>
        public void SaveProcessAsset(ProcessAsset model)
        {
            if (model != null)
            {
                // A fresh context per save is disposed at the end of the using block; the entity
                // it loads is not tracked by _context.
                using (Repository.DataContext _cn = new Repository.DataContext())
                {
                    Repository.ProcessAsset _entity;
                    try
                    {
                        // An Id of 0 or an unknown Id matches no row and yields a new entity;
                        // SingleOrDefault throws if more than one row matches.
                        _entity = _cn.ProcessAssets.Where(e => e.Id == model.Id)
                            .SingleOrDefault() ?? new Repository.ProcessAsset();
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    _entity = Sync(_entity, model);

                    // Only a new entity, which the context does not track, is queued for insert; a
                    // loaded one is updated on submit.
                    if (_cn.ProcessAssets.GetOriginalEntityState(_entity) == null)
                        _cn.ProcessAssets.InsertOnSubmit(_entity);
                    try
                    {
                        _cn.SubmitChanges();
                        // Copies the key back to the caller, so after an insert the model carries
                        // the generated Id instead of 0.
                        model.Id = _entity.Id;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        public void DeleteProcessAsset(ProcessAsset model)
        {
            if (model != null)
            {
                using (Repository.DataContext _cn = new Repository.DataContext())
                {
                    Repository.ProcessAsset _entity = _cn.ProcessAssets.Where(e => e.Id == model.Id).SingleOrDefault();
                    if (_entity != null)
                    {
                        _cn.ProcessAssets.DeleteOnSubmit(_entity);
                        _cn.SubmitChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Return all elements from ProcessAsset
        /// </summary>
        /// <returns>Entity of ProcessAsset</returns>
        public IQueryable<ProcessAsset> GetProcessAssetCollection()
        {
            // The projection is translated to SQL, so Asset and AssetType are filled in the same
            // query rather than loaded per row.
            return from entity in _context.ProcessAssets
				select new ProcessAsset
				{
					Id = entity.Id,
					AssetId = entity.AssetId,
					AssetTypeId = entity.AssetTypeId,
					ProcessId = entity.ProcessId,
					Asset = new Asset
					{
						Id = entity.Asset.Id,
						Name = entity.Asset.Name,
						Description = entity.Asset.Description,
					},
					AssetType = new AssetType
					{
						Id = entity.AssetTypeId,
						Name = entity.AssetType.Name,
						OrderBy = entity.AssetType.OrderBy,
					},
				};
        }

        /// <summary>
        /// Sync the Value-object with the Data-Base Model 
        /// </summary>
        /// <param name="model">the Value-Object which you want to save in Data-Base</param>
        /// <returns>Entity(Object of Linq to Sql) for sent to Data-Base</returns>
        private static Repository.ProcessAsset Sync(Repository.ProcessAsset entity, ProcessAsset model)
        {

            // A loaded entity keeps its key; a new one gets the generated key on insert.
            entity.Id = model.Id;
            entity.AssetId = model.AssetId;
            entity.AssetTypeId = model.AssetTypeId;
            entity.ProcessId = model.ProcessId;

            return entity;
        }

        public void Dispose()
        {
            // Also disposes a context passed into the constructor, so the caller must not use that
            // context afterwards.
            _context.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
