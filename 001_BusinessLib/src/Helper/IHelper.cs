/*
 * Declares async helper operations: search suggestions selected by an int requestType, a paged
 * contact-us listing, and enquiry lookup and deletion by id, with deletion carrying the acting
 * registrationId.
 */
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using System;
using System.Threading.Tasks;

namespace BusinessLib.Helper
{
    public interface IHelper
    {
        Task<ResponseModel> GetDataBasedOnSearchSuggestions(string SearchWord, int requestType);
        Task<Tuple<string, int>> GetPaginatedContactUs(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<ResponseModel> GetEnquiryDataById(long Id);
        Task<string> DeleteContact(long Id, long registrationId);
    }
}
