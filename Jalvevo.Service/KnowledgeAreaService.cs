/*
 * Serves knowledge areas through a repository. Saving validates the model and then delegates,
 * deleting and listing delegate directly, and GetKnowledgeArea searches the full collection for
 * one id. The repository is either injected or, with the validation-only constructor, created new.
 */
using System;
using Jalvevo.Data;
using System.Linq.Expressions;
using System.Linq;

namespace Jalvevo.Service
{
    public class KnowledgeAreaService : IKnowledgeAreaService
    {
        private IKnowledgeAreaRepository _repository;
        private IValidationDictionary _valDictionary;

        public KnowledgeAreaService(IKnowledgeAreaRepository repository)
        {
            this._repository = repository;
            if (_repository == null)
                throw new InvalidOperationException("Repository cannot be null");
        }
        /// <summary>
        /// Chains to the two-argument constructor with a new KnowledgeAreaRepository.
        /// </summary>
        public KnowledgeAreaService(IValidationDictionary validationDictionary)
            : this(validationDictionary, new KnowledgeAreaRepository())
        {
        }

        public KnowledgeAreaService(IValidationDictionary validationDictionary, IKnowledgeAreaRepository repository)
        {
            _valDictionary = validationDictionary;
            _repository = repository;
        }

        #region IKnowledgeAreaRepository Members

        public void SaveKnowledgeArea(KnowledgeArea model)
        {
            // If OnValidate throws, the repository save below is skipped.
            model.OnValidate();
            try
            {
                _repository.SaveKnowledgeArea(model);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DeleteKnowledgeArea(KnowledgeArea model)
        {
            try
            {
                _repository.DeleteKnowledgeArea(model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IQueryable<KnowledgeArea> GetKnowledgeAreaCollection()
        {
            return _repository.GetKnowledgeAreaCollection();
        }

        /// <summary>
        /// Returns the first item in the collection whose Id equals id, or the default (null for a
        /// class) when none match, as for id 5 with no such row. If several share an Id, only the
        /// first in collection order is returned.
        /// </summary>
        public Jalvevo.Data.KnowledgeArea GetKnowledgeArea(int id)
        {
			return _repository.GetKnowledgeAreaCollection().FirstOrDefault(x => x.Id == id);
        }
        #endregion
    }
}
