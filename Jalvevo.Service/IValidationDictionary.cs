/*
 * Abstraction for recording keyed validation errors and asking whether the state is still valid.
 */
namespace Jalvevo.Service
{
	public interface IValidationDictionary
    {
        void AddError(string key, string errorMessage);
		bool IsValid { get; }
    }
}
