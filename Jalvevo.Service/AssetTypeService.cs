/*
 * Puts the asset type repository behind the service interface. SaveAssetType validates the model
 * before handing it on, while delete and the collection query go to the repository unchanged.
 * Which repository is used depends on the constructor chosen.
 */
using System;
using Jalvevo.Data;
using System.Linq.Expressions;
using System.Linq;

namespace Jalvevo.Service
{
    public class AssetTypeService : IAssetTypeService
    {
        private IAssetTypeRepository _repository;
        private IValidationDictionary _valDictionary;

        /// <summary>
        /// Only this constructor checks for null; it throws InvalidOperationException before the
        /// service can be used.
        /// </summary>
        public AssetTypeService(IAssetTypeRepository repository)
        {
            this._repository = repository;
            if (_repository == null)
                throw new InvalidOperationException("Repository cannot be null");
        }
        public AssetTypeService(IValidationDictionary validationDictionary)
            : this(validationDictionary, new AssetTypeRepository())
        {
        }

        /// <summary>
        /// Stores both arguments as given, with no null check on either.
        /// </summary>
        public AssetTypeService(IValidationDictionary validationDictionary, IAssetTypeRepository repository)
        {
            _valDictionary = validationDictionary;
            _repository = repository;
        }

        #region IAssetTypeRepository Members

        public void SaveAssetType(AssetType model)
        {
            // Validation comes first, so an exception from OnValidate stops the save before the
            // repository is called.
            model.OnValidate();
            try
            {
                _repository.SaveAssetType(model);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DeleteAssetType(AssetType model)
        {
            try
            {
                _repository.DeleteAssetType(model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IQueryable<AssetType> GetAssetTypeCollection()
        {
            return _repository.GetAssetTypeCollection();
        }
        #endregion
    }
}
