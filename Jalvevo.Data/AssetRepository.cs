/*
 * Maps assets between the Repository.Asset rows of the LINQ to SQL data context and the Asset
 * value objects. Save and delete each open a short-lived DataContext of their own, find the row by
 * Id and submit at once. GetAssetCollection builds a deferred query over the field's context,
 * which Dispose releases.
 */
namespace Jalvevo.Data
{
    using Jalvevo.Data.Repository;
    using System;
    using System.Data;
    using System.Linq;


    public class AssetRepository : IAssetRepository, IDisposable
    {
        private Repository.DataContext _context = new Repository.DataContext();


        public AssetRepository()
        {

        }

        /// <summary>
        /// The given context becomes the one queried by GetAssetCollection and disposed by Dispose.
        /// </summary>
        public AssetRepository(Repository.DataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Save the Value-object into data-base (if it's new object insert else update)
        /// </summary>
        /// <param name="model">The Value-object which you want to save in Data-Base</param>
        public void SaveAsset(Asset model)
        {
            if (model != null)
            {
                using (Repository.DataContext _cn = new Repository.DataContext())
                {
                    // A model whose Id matches no row, such as Id 0 for an unsaved model, gets a
                    // new entity.
                    Repository.Asset _entity = _cn.Assets.Where(e => e.Id == model.Id)
                        .SingleOrDefault() ?? new Repository.Asset();

                    _entity = Sync(_entity, model);

                    // Only the untracked new entity lacks an original state, so it alone is
                    // inserted; a loaded row is updated by SubmitChanges.
                    if (_cn.Assets.GetOriginalEntityState(_entity) == null)
                        _cn.Assets.InsertOnSubmit(_entity);

                    _cn.SubmitChanges();
                    // The Id is generated on insert and synced back, so a new model leaves
                    // carrying the key the database assigned in place of 0.
                    model.Id = _entity.Id;
                }
            }
        }

        public void DeleteAsset(Asset model)
        {
            if (model != null)
            {
                using (Repository.DataContext _cn = new Repository.DataContext())
                {
                    Repository.Asset _entity = _cn.Assets.Where(e => e.Id == model.Id).SingleOrDefault();
                    // An Id with no row is ignored without error.
                    if (_entity != null)
                    {
                        _cn.Assets.DeleteOnSubmit(_entity);
                        _cn.SubmitChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Return all elements from Asset
        /// </summary>
        /// <returns>Entity of Asset</returns>
        public IQueryable<Asset> GetAssetCollection()
        {
            // The query runs against _context only when enumerated, so it has to be read before
            // Dispose.
            return from entity in _context.Assets
                   select new Asset
                   {
                       Id = entity.Id,
                       Name = entity.Name,
                       Description = entity.Description
                   };
        }

        private static Repository.Asset Sync(Repository.Asset entity, Asset model)
        {
            entity.Id = model.Id;
            entity.Name = model.Name;
            entity.Description = model.Description;

            return entity;
        }

        public void Dispose()
        {
            _context.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
