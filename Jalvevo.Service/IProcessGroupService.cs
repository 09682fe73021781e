/*
 * Process group service contract: the repository contract, nothing added.
 */
using Jalvevo.Data;

namespace Jalvevo.Service
{
    public interface IProcessGroupService : IProcessGroupRepository
    {
    }
}
