/*
 * Maps asset types between the Repository.AssetType rows of the LINQ to SQL data context and the
 * AssetType value objects, copying Id, Name and OrderBy. SaveAssetType and DeleteAssetType each
 * use their own DataContext, find the row by Id and submit immediately. GetAssetTypeCollection
 * returns a deferred query over the field's context, which Dispose releases.
 */
namespace Jalvevo.Data
{
    using Jalvevo.Data.Repository;
    using System;
    using System.Data;
    using System.Linq;


    public class AssetTypeRepository : IAssetTypeRepository, IDisposable
    {
        private Repository.DataContext _context = new Repository.DataContext();


        public AssetTypeRepository()
        {

        }

        /// <summary>
        /// The context passed here is the one queried by GetAssetTypeCollection and disposed by
        /// Dispose.
        /// </summary>
        public AssetTypeRepository(Repository.DataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Save the Value-object into data-base (if it's new object insert else update)
        /// </summary>
        /// <param name="model">The Value-object which you want to save in Data-Base</param>
        public void SaveAssetType(AssetType model)
        {
            if (model != null)
            {
                using (Repository.DataContext _cn = new Repository.DataContext())
                {
                    // With no row for the model's Id, for instance 0 on a model never saved, a
                    // fresh entity is used.
                    Repository.AssetType _entity = _cn.AssetTypes.Where(e => e.Id == model.Id)
                        .SingleOrDefault() ?? new Repository.AssetType();

                    _entity = Sync(_entity, model);

                    // A fresh entity is not yet tracked and has no original state, so it is
                    // inserted; a row loaded above is updated in place.
                    if (_cn.AssetTypes.GetOriginalEntityState(_entity) == null)
                        _cn.AssetTypes.InsertOnSubmit(_entity);

                    _cn.SubmitChanges();
                    // The database-generated Id is synced onto the entity after submit and copied
                    // back, so the caller's model learns its new key.
                    model.Id = _entity.Id;
                }
            }
        }

        public void DeleteAssetType(AssetType model)
        {
            if (model != null)
            {
                using (Repository.DataContext _cn = new Repository.DataContext())
                {
                    // When no row has this Id nothing is deleted and no error is raised.
                    Repository.AssetType _entity = _cn.AssetTypes.Where(e => e.Id == model.Id).SingleOrDefault();
                    if (_entity != null)
                    {
                        _cn.AssetTypes.DeleteOnSubmit(_entity);
                        _cn.SubmitChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Return all elements from AssetType
        /// </summary>
        /// <returns>Entity of AssetType</returns>
        public IQueryable<AssetType> GetAssetTypeCollection()
        {
            // Nothing runs until enumeration, which uses _context, so results must be read before
            // Dispose.
            return from entity in _context.AssetTypes
                   select new AssetType
                   {
                       Id = entity.Id,
                       Name = entity.Name,
                       OrderBy = entity.OrderBy
                   };
        }

        private static Repository.AssetType Sync(Repository.AssetType entity, AssetType model)
        {
            entity.Id = model.Id;
            entity.Name = model.Name;
            entity.OrderBy = model.OrderBy;

            return entity;
        }

        public void Dispose()
        {
            _context.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
