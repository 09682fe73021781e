/*
 * Maps process rows to Process models and saves or deletes them. Reads project each row of the
 * instance context into a Process carrying its knowledge area, its process group and a deferred
 * asset list. Writes look the row up by Id in a fresh context, copy the model onto it with Sync,
 * queue an insert when it is new, submit, and copy the key back. Queries returned here depend on
 * the instance context, so they must be enumerated before the repository is disposed.
 */
using System;
using System.Linq;
using Jalvevo.Data.Repository;

namespace Jalvevo.Data
{
    /// <summary>
    /// Same pattern as ProcessGroupRepository: queries use the instance context, saves use their
    /// own context.
    /// </summary>
    public class ProcessRepository : IProcessRepository, IDisposable
    {
        private DataContext _context = new DataContext();

        public ProcessRepository()
        {
        }

        /// <summary>
        /// The supplied context serves only reads and is disposed by Dispose, so the caller hands
        /// over ownership; saves and deletes still open their own context.
        /// </summary>
        public ProcessRepository(DataContext context)
        {
            this._context = context;
        }

        public void SaveProcess(Process model)
        {
            // A null model is ignored with no exception and no database access.
            if (model == null)
            {
                return;
            }

            using (var context = new DataContext())
            {
                Repository.Process entity;
                try
                {
                    // A model with Id 0 finds no row and gets a new entity, which is then inserted
                    // below.
                    entity = context.Processes.Where(e => e.Id == model.Id).SingleOrDefault() ?? new Repository.Process();
                }
                catch (Exception)
                {
                    throw;
                }

                entity = Sync(entity, model);

                // Only new entities are queued for insert; a loaded entity is updated in place
                // when changes are submitted.
                if (context.Processes.GetOriginalEntityState(entity) == null)
                {
                    context.Processes.InsertOnSubmit(entity);
                }

                try
                {
                    context.SubmitChanges();
                    // Copies the database-assigned key back onto the caller's model after the
                    // commit.
                    model.Id = entity.Id;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletion matches on Id alone and ignores the model's other fields; if no row has that
        /// Id, nothing is submitted.
        /// </summary>
        public void DeleteProcess(Process model)
        {
            if (model == null)
            {
                return;
            }

            using (var context = new DataContext())
            {
                // SingleOrDefault throws if two rows share the Id.
                Repository.Process entity = context.Processes.Where(e => e.Id == model.Id).SingleOrDefault();
                if (entity != null)
                {
                    context.Processes.DeleteOnSubmit(entity);
                    context.SubmitChanges();
                }
            }
        }

        public IQueryable<Process> GetProcessCollection()
        {
            IProcessAssetRepository procAssetRep = new ProcessAssetRepository();

            // Each process is projected with its asset query, knowledge area and process group;
            // the asset query is wrapped in a LazyList and stays unexecuted until the list is
            // used.
            var processes = from entity in _context.Processes
                        select new
                        {
                            entity,

                            procAssets = ProcessAssetFilters.WithProcess(procAssetRep.GetProcessAssetCollection(),
                                                                   entity.Id)
                        } into result
                        select new Process()
                        {
                            // KnowledgeArea and ProcessGroup are built from the entity's
                            // associations inside the same query, not through separate repository
                            // calls.
                            Id = result.entity.Id,
                            Chapter = result.entity.chapter,
                            Definition = result.entity.Definition,
                            Hierarchy = result.entity.Hierarchy,
                            KnowledgeAreaId = result.entity.KnowledgeAreaId,
                            Name = result.entity.Name,
                            ProcessGroupId = result.entity.ProcessGroupId,
                            KnowledgeArea = new KnowledgeArea()
                            {
                                Id = result.entity.KnowledgeArea.Id,
                                Name = result.entity.KnowledgeArea.Name,
                                Definition = result.entity.KnowledgeArea.Definition
                            },
                            ProcessGroup = new ProcessGroup()
                            {
                                Id = result.entity.ProcessGroup.Id,
                                Name = result.entity.ProcessGroup.Name,
                                Description = result.entity.ProcessGroup.Description
                            },
                            ProcessAssets = new LazyList<ProcessAsset>(result.procAssets)
                        };

            // The query is returned unexecuted and runs only when the caller enumerates it.
            return processes;
        }

        /// <summary>
        /// Only scalar fields and the foreign keys KnowledgeAreaId and ProcessGroupId are copied,
        /// so edits to the model's KnowledgeArea, ProcessGroup or ProcessAssets objects are not
        /// saved; changing a link means changing its Id.
        /// </summary>
        private static Repository.Process Sync(Repository.Process entity, Process model)
        {
            entity.Id = model.Id;
            entity.Name = model.Name;
            entity.chapter = model.Chapter;
            entity.Definition = model.Definition;
            entity.Hierarchy = model.Hierarchy;
            entity.KnowledgeAreaId = model.KnowledgeAreaId;
            entity.Name = model.Name;
            entity.ProcessGroupId = model.ProcessGroupId;

            return entity;
        }

        public void Dispose()
        {
            // The context is disposed even when a caller supplied it, so queries from
            // GetProcessCollection cannot be enumerated after this call.
            this._context.Dispose();

            GC.SuppressFinalize(this);
        }
    }
}
