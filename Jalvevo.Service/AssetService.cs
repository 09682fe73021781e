/*
 * Wraps an asset repository behind the asset service interface. Saves run model validation first
 * and then delegate, while deletes and queries pass straight through to the repository held in a
 * field.
 */
using System;
using Jalvevo.Data;
using System.Linq.Expressions;
using System.Linq;

namespace Jalvevo.Service
{
    public class AssetService : IAssetService
    {
        private IAssetRepository _repository;
        private IValidationDictionary _valDictionary;

        /// <summary>
        /// Rejects a null repository with InvalidOperationException, so calls through an instance
        /// built here never reach a null field.
        /// </summary>
        public AssetService(IAssetRepository repository)
        {
            this._repository = repository;
            if (_repository == null)
                throw new InvalidOperationException("Repository cannot be null");
        }
        /// <summary>
        /// Supplies a newly created AssetRepository, so each service built this way gets its own
        /// repository.
        /// </summary>
        public AssetService(IValidationDictionary validationDictionary)
            : this(validationDictionary, new AssetRepository())
        {
        }

        public AssetService(IValidationDictionary validationDictionary, IAssetRepository repository)
        {
            _valDictionary = validationDictionary;
            _repository = repository;
        }

        #region IAssetRepository Members

        public void SaveAsset(Asset model)
        {
            // Runs before the save, so if validation throws, nothing reaches the repository.
            model.OnValidate();
            try
            {
                _repository.SaveAsset(model);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DeleteAsset(Asset model)
        {
            try
            {
                _repository.DeleteAsset(model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the repository's queryable unchanged, and callers add their own filters to it.
        /// </summary>
        public IQueryable<Asset> GetAssetCollection()
        {
            return _repository.GetAssetCollection();
        }
        #endregion
    }
}
