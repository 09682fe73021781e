namespace Jalvevo.Data
{
    using Jalvevo.Data.Repository;
    using System;
    using System.Data;
    using System.Linq;


    public class KnowledgeAreaRepository : IKnowledgeAreaRepository, IDisposable
    {
        private Repository.DataContext _context = new Repository.DataContext();


        public KnowledgeAreaRepository()
        {

        }

        public KnowledgeAreaRepository(Repository.DataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Save the Value-object into data-base (if it's new object insert else update)
        /// </summary>
        /// <param name="model">The Value-object which you want to save in Data-Base</param>
        public void SaveKnowledgeArea(KnowledgeArea model)
        {
            if (model != null)
            {
                // The save uses its own context, separate from the _context used for reads.
                using (Repository.DataContext _cn = new Repository.DataContext())
                {
                    Repository.KnowledgeArea _entity;
                    try
                    {
                        // An Id of 0 or an unknown Id yields a new entity, which is then inserted.
                        _entity = _cn.KnowledgeAreas.Where(e => e.Id == model.Id)
                            .SingleOrDefault() ?? new Repository.KnowledgeArea();
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    _entity = Sync(_entity, model);

                    if (_cn.KnowledgeAreas.GetOriginalEntityState(_entity) == null)
                        _cn.KnowledgeAreas.InsertOnSubmit(_entity);
                    try
                    {
                        _cn.SubmitChanges();
                        // After an insert, the model gets the generated key in place of 0.
                        model.Id = _entity.Id;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        public void DeleteKnowledgeArea(KnowledgeArea model)
        {
            if (model != null)
            {
                using (Repository.DataContext _cn = new Repository.DataContext())
                {
                    Repository.KnowledgeArea _entity = _cn.KnowledgeAreas.Where(e => e.Id == model.Id).SingleOrDefault();
                    if (_entity != null)
                    {
                        _cn.KnowledgeAreas.DeleteOnSubmit(_entity);
                        _cn.SubmitChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Return all elements from KnowledgeArea
        /// </summary>
        /// <returns>Entity of KnowledgeArea</returns>
        public IQueryable<KnowledgeArea> GetKnowledgeAreaCollection()
        {
            // This repository makes its own context, which is never disposed here.
            IProcessRepository procRep = new ProcessRepository();

            // The processes of each area are wrapped in a LazyList, which is passed the query
            // filtered by that area's Id.
            return from entity in _context.KnowledgeAreas
                   let procs = procRep.GetProcessCollection().WithKnowledgeArea(entity.Id)
                   select new KnowledgeArea
                   {
                       Id = entity.Id,
                       Name = entity.Name,
                       Definition = entity.Definition,
                       Processes = new LazyList<Process>(procs)
                   };
        }

        /// <summary>
        /// Sync the Value-object with the Data-Base Model 
        /// </summary>
        /// <param name="model">the Value-Object which you want to save in Data-Base</param>
        /// <returns>Entity(Object of Linq to Sql) for sent to Data-Base</returns>
        private static Repository.KnowledgeArea Sync(Repository.KnowledgeArea entity, KnowledgeArea model)
        {

            // Name and Definition are overwritten even when null, so a partial model clears those
            // columns.
            entity.Id = model.Id;
            entity.Name = model.Name;
            entity.Definition = model.Definition;

            return entity;
        }

        public void Dispose()
        {
            // A context passed into the constructor is disposed here as well.
            _context.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
