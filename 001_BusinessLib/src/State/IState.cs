/*
 * Declares async state operations that mirror ICity: they are keyed by a long stateId, take the
 * state as a plain string, and never take a registrationId.
 */
using System;
using System.Threading.Tasks;

namespace BusinessLib.State
{
    public interface Istate
    {
        Task<string> Add(string state);
        Task<string> GetDataById(long stateId);
        Task<string> Update(long stateId, string state);
        Task<string> Delete(long stateId);
        Task<string> List();
        Task<string> CheckIfstateExists(string state);
        Task<Tuple<string, int>> GetstateData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);

    }
}
