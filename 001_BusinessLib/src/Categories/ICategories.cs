/*
 * Declares async category operations: add, update, delete and active toggling with the acting
 * registrationId, plus a full listing, lookup by id and a URL existence check.
 */
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BusinessLib.Categories
{
    public interface ICategories
    {
        Task<string> Add(Category Category, long registrationId);
        Task<string> Update(Category Category, long registrationId);
        Task<string> Delete(long Id, long registrationId);
        Task<string> ActiveInactiveData(long Id, bool IsSelected, long registrationId);
        Task<string> List();
        Task<ResponseModel> GetCategoryById(long Id);
        Task<string> CheckIfCategoryExists(string Url);
        /// <summary>
        /// Returns a string paired with an int; OrderDir falls back to "desc" when it is omitted.
        /// </summary>
        Task<Tuple<string, int>> GetPaginatedCategory(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc");
    }
}
