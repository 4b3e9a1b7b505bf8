/*
 * Declares async city operations keyed by a long CityID, with the city passed as a plain string.
 * No call takes a registrationId.
 */
using System;
using System.Threading.Tasks;

namespace BusinessLib.City
{
    public interface ICity
    {
        Task<string> Add(string city);
        Task<string> GetDataById(long CityID);
        Task<string> Update(long CityID, string city);
        Task<string> Delete(long CityID);
        Task<string> List();
        Task<string> CheckIfCityExists(string city);
        Task<Tuple<string, int>> GetCityData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);

    }
}
