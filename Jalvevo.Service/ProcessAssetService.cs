/*
 * Service layer for process assets over an IProcessAssetRepository. SaveProcessAsset validates and
 * then saves, while DeleteProcessAsset and GetProcessAssetCollection call the repository directly.
 * The repository comes from the caller or, for the validation-dictionary-only constructor, is a
 * new ProcessAssetRepository.
 */
using System;
using Jalvevo.Data;
using System.Linq.Expressions;
using System.Linq;

namespace Jalvevo.Service
{
    public class ProcessAssetService : IProcessAssetService
    {
        private IProcessAssetRepository _repository;
        private IValidationDictionary _valDictionary;

        /// <summary>
        /// Throws InvalidOperationException on a null repository instead of failing later on first
        /// use.
        /// </summary>
        public ProcessAssetService(IProcessAssetRepository repository)
        {
            this._repository = repository;
            if (_repository == null)
                throw new InvalidOperationException("Repository cannot be null");
        }
        public ProcessAssetService(IValidationDictionary validationDictionary)
            : this(validationDictionary, new ProcessAssetRepository())
        {
        }

        public ProcessAssetService(IValidationDictionary validationDictionary, IProcessAssetRepository repository)
        {
            _valDictionary = validationDictionary;
            _repository = repository;
        }

        #region IProcessAssetRepository Members

        public void SaveProcessAsset(ProcessAsset model)
        {
            // Validation happens before persistence; an exception here means the repository never
            // sees the model.
            model.OnValidate();
            try
            {
                _repository.SaveProcessAsset(model);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Exceptions from the repository reach the caller; the catch block adds no handling of its
        /// own.
        /// </summary>
        public void DeleteProcessAsset(ProcessAsset model)
        {
            try
            {
                _repository.DeleteProcessAsset(model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IQueryable<ProcessAsset> GetProcessAssetCollection()
        {
            return _repository.GetProcessAssetCollection();
        }
        #endregion
    }
}
