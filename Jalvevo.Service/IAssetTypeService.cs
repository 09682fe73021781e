/*
 * Asset type service contract: the repository contract, no members added.
 */
using Jalvevo.Data;

namespace Jalvevo.Service
{
    public interface IAssetTypeService : IAssetTypeRepository
    {
    }
}
