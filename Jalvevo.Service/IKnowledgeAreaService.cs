/*
 * Extends the knowledge area repository contract with a lookup of one item by id.
 */
using Jalvevo.Data;

namespace Jalvevo.Service
{
    public interface IKnowledgeAreaService : IKnowledgeAreaRepository
    {
        KnowledgeArea GetKnowledgeArea(int id);
    }
}
