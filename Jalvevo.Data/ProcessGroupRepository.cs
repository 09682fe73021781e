/*
 * Saves, deletes and queries process groups, mapping between the model ProcessGroup and the
 * Repository.ProcessGroup entity. Saves and deletes each open their own short-lived DataContext,
 * while GetProcessGroupCollection builds a deferred query over the instance's long-lived _context,
 * which Dispose releases. Saving is an upsert: it looks the row up by Id, copies fields through
 * Sync, inserts only when the entity is untracked, then writes the row's Id back to the model.
 */
using System;
using System.Linq;
using Jalvevo.Data.Repository;

namespace Jalvevo.Data
{
    public class ProcessGroupRepository : IProcessGroupRepository, IDisposable
    {
        /// <summary>
        /// Used only by GetProcessGroupCollection; the constructor taking a context replaces it,
        /// and Dispose disposes whichever is held.
        /// </summary>
        private DataContext _context = new DataContext();

        public ProcessGroupRepository()
        {
        }

        public ProcessGroupRepository(DataContext context)
        {
            this._context = context;
        }

        public void SaveProcessGroup(ProcessGroup model)
        {
            if (model == null)
            {
                return;
            }

            using (var context = new DataContext())
            {
                Repository.ProcessGroup entity;
                try
                {
                    // SingleOrDefault throws if more than one row shares the Id; when none
                    // matches, for example a new model with Id 0, a fresh entity is created
                    // instead.
                    entity = context.ProcessGroups.Where(e => e.Id == model.Id).SingleOrDefault() ?? new Repository.ProcessGroup();
                }
                catch (Exception)
                {
                    throw;
                }

                entity = Sync(entity, model);

                // An untracked entity is a row not yet in the database; existing entities are already
                // tracked and are updated by SubmitChanges without InsertOnSubmit.
                if (context.ProcessGroups.GetOriginalEntityState(entity) == null)
                {
                    context.ProcessGroups.InsertOnSubmit(entity);
                }

                try
                {
                    context.SubmitChanges();
                    // Copies the key back after the submit, so callers holding the model see the
                    // Id of the row that was saved.
                    model.Id = entity.Id;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public void DeleteProcessGroup(ProcessGroup model)
        {
            if (model == null)
            {
                return;
            }

            using (var context = new DataContext())
            {
                // A missing row makes the delete a no-op rather than an error.
                Repository.ProcessGroup entity = context.ProcessGroups.Where(e => e.Id == model.Id).SingleOrDefault();
                if (entity != null)
                {
                    context.ProcessGroups.DeleteOnSubmit(entity);
                    context.SubmitChanges();
                }
            }
        }

        public IQueryable<ProcessGroup> GetProcessGroupCollection()
        {
            IProcessRepository procRep = new ProcessRepository();

            // Nothing runs until the query is enumerated; each group's Process list wraps a
            // process query filtered by that group's Id, held in a LazyList.
            var processGroups = from entity in _context.ProcessGroups
                        select new
                        {
                            entity,

                            procs = ProcessFilters.WithProcessGroup(procRep.GetProcessCollection(),
                                                                   entity.Id)
                        } into result
                        select new ProcessGroup()
                        {
                            Id = result.entity.Id,
                            Description = result.entity.Description,
                            Name = result.entity.Name,
                            Process = new LazyList<Process>(result.procs)
                        };

            return processGroups;
        }

        /// <summary>
        /// Copies the Id as well, so an entity found by lookup keeps its key; a new one gets the
        /// generated key on insert.
        /// </summary>
        private static Repository.ProcessGroup Sync(Repository.ProcessGroup entity, ProcessGroup model)
        {
            entity.Id = model.Id;
            entity.Name = model.Name;
            entity.Description = model.Description;

            return entity;
        }

        public void Dispose()
        {
            this._context.Dispose();

            GC.SuppressFinalize(this);
        }
    }
}
