/*
 * Extension methods that narrow a query of processes and can be chained onto a process collection,
 * as the knowledge-area repository does with WithKnowledgeArea. WithKnowledgeArea and the id
 * overload of WithProcessGroup skip their condition when the id is zero or negative. The name
 * overload of WithProcessGroup skips its condition when the name is null or empty. WithId and
 * WithChapter always add their condition.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Jalvevo.Data.Repository;

namespace Jalvevo.Data
{
    public static class ProcessFilters
    {
        /// <summary>
        /// Any id, including 0, adds the condition, so WithId(0) keeps only processes whose Id is
        /// 0.
        /// </summary>
        public static IQueryable<Process> WithId(this IQueryable<Process> query, int id)
        {
            return query.Where(result => result.Id == id);
        }

        public static IQueryable<Process> WithChapter(this IQueryable<Process> query, int id)
        {
            // Matches the chapter and its sections: id 4 matches chapters "4", "4.1" and "4.2", not
            // "40".
            return query.Where(result => result.Chapter == id.ToString() || result.Chapter.StartsWith(id.ToString() + "."));
        }

        public static IQueryable<Process> WithKnowledgeArea(this IQueryable<Process> query, int id)
        {
            if(id > 0)
                return query.Where(result => result.KnowledgeAreaId == id);

            return query;
        }

        public static IQueryable<Process> WithProcessGroup(this IQueryable<Process> query, int id)
        {
            if(id > 0)
                return query.Where(result => result.ProcessGroupId == id);
            return query;
        }

        /// <summary>
        /// Matches on part of the group name, so "Plan" keeps processes whose group name contains
        /// "Plan", such as "Planning".
        /// </summary>
        public static IQueryable<Process> WithProcessGroup(this IQueryable<Process> query, string name)
        {
            if (!string.IsNullOrEmpty(name))
                return query.Where(result => result.ProcessGroup.Name.Contains(name));
            return query;
        }
    }
}
