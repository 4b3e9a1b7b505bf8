/*
 * Declares async tag operations: add, update, delete and active toggling with the acting
 * registrationId, detail lookups by id or URL returning either a string or a ResponseModel, a URL
 * existence check and paged listing. It also carries user listing, paging and deletion.
 */
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BusinessLib.Tags
{
    public interface ITags
    {
        /// <summary>
        /// The model type is fully qualified because the enclosing namespace BusinessLib.Tags would
        /// otherwise shadow it.
        /// </summary>
        Task<string> Add(ModelLib.DatabaseModels.Tags tags, long registrationId);
        Task<string> Update(ModelLib.DatabaseModels.Tags tags, long registrationId);
        Task<string> Delete(long tagId, long registrationId);
        Task<string> DeleteUser(long UserId, long registrationId);
        Task<string> ActiveInactiveData(long tagId, bool IsSelected, long registrationId);
        Task<string> List();
        Task<string> DetailsbyId(long TagId);
        Task<string> DetailsbyUrl(string TagUrl);
        Task<string> UserList();
        Task<ResponseModel> GetTagById(long tagId);
        Task<ResponseModel> GetTagByUrl(string Url);
        Task<string> CheckIfTagExists(string tagUrl);
        Task<Tuple<string, int>> GetPaginatedTags(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<Tuple<string, int>> GetPaginatedUsers(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
    }
}
