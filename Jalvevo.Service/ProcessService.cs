/*
 * Provides processes through a repository. Saving validates and delegates, deleting and listing
 * delegate directly, and GetProcess narrows the collection by id and takes one result. Either the
 * repository is injected or a new ProcessRepository is created.
 */
using System;
using Jalvevo.Data;
using System.Linq.Expressions;
using System.Linq;

namespace Jalvevo.Service
{
    public class ProcessService : IProcessService
    {
        private IProcessRepository _repository;
        private IValidationDictionary _valDictionary;

        /// <summary>
        /// A null repository here raises InvalidOperationException at construction.
        /// </summary>
        public ProcessService(IProcessRepository repository)
        {
            this._repository = repository;
            if (_repository == null)
                throw new InvalidOperationException("Repository cannot be null");
        }
        public ProcessService(IValidationDictionary validationDictionary)
            : this(validationDictionary, new ProcessRepository())
        {
        }

        public ProcessService(IValidationDictionary validationDictionary, IProcessRepository repository)
        {
            _valDictionary = validationDictionary;
            _repository = repository;
        }

        #region IProcessRepository Members

        public void SaveProcess(Process model)
        {
            // Runs ahead of the save, so an exception from validation leaves the repository
            // untouched.
            model.OnValidate();
            try
            {
                _repository.SaveProcess(model);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DeleteProcess(Process model)
        {
            try
            {
                _repository.DeleteProcess(model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IQueryable<Process> GetProcessCollection()
        {
            return _repository.GetProcessCollection();
        }

        /// <summary>
        /// Applies WithId(id) to the full collection and takes the first remaining item. If none
        /// remains, as for an id that matches no process, it returns the default.
        /// </summary>
        public Jalvevo.Data.Process GetProcess(int id)
        {
            return _repository.GetProcessCollection().WithId(id).FirstOrDefault();
        }
        #endregion
    }
}
