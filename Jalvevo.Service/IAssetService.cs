/*
 * Asset service contract: the asset repository contract, no members added.
 */
using Jalvevo.Data;

namespace Jalvevo.Service
{
    public interface IAssetService : IAssetRepository
    {
    }
}
