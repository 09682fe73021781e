/*
 * Handles process groups by delegating to a repository. The save path validates the model first,
 * and the delete and query paths do not. Constructors either take the repository or, given only a
 * validation dictionary, build a new ProcessGroupRepository.
 */
using System;
using Jalvevo.Data;
using System.Linq.Expressions;
using System.Linq;

namespace Jalvevo.Service
{
    public class ProcessGroupService : IProcessGroupService
    {
        private IProcessGroupRepository _repository;
        private IValidationDictionary _valDictionary;

        public ProcessGroupService(IProcessGroupRepository repository)
        {
            this._repository = repository;
            if (_repository == null)
                throw new InvalidOperationException("Repository cannot be null");
        }
        public ProcessGroupService(IValidationDictionary validationDictionary)
            : this(validationDictionary, new ProcessGroupRepository())
        {
        }

        /// <summary>
        /// Stores both arguments without checks; unlike the one-argument constructor, this one
        /// accepts a null repository.
        /// </summary>
        public ProcessGroupService(IValidationDictionary validationDictionary, IProcessGroupRepository repository)
        {
            _valDictionary = validationDictionary;
            _repository = repository;
        }

        #region IProcessGroupRepository Members

        public void SaveProcessGroup(ProcessGroup model)
        {
            // Validation runs first, so a model that fails it never reaches the repository save.
            model.OnValidate();
            try
            {
                _repository.SaveProcessGroup(model);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DeleteProcessGroup(ProcessGroup model)
        {
            try
            {
                _repository.DeleteProcessGroup(model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The repository's queryable is returned as is, so any filtering the caller adds is
        /// applied to it.
        /// </summary>
        public IQueryable<ProcessGroup> GetProcessGroupCollection()
        {
            return _repository.GetProcessGroupCollection();
        }
        #endregion
    }
}
