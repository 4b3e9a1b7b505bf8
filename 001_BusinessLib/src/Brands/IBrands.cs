/*
 * Declares the async brand operations: add, update, delete and active toggling, each carrying the
 * acting registrationId, plus full and paged listings, lookup by id and a URL existence check.
 */
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BusinessLib.Brands
{
    public interface IBrands
    {
        Task<string> Add(ModelLib.DatabaseModels.Brands brands, long registrationId);
        Task<string> Update(ModelLib.DatabaseModels.Brands brands, long registrationId);
        Task<string> Delete(long brandId, long registrationId);
        Task<string> List();
        Task<ResponseModel> GetBrandById(long brandid);
        Task<string> CheckIfTagExists(string BrandUrl);
        /// <summary>
        /// OrderDir has no default here, so every caller must pass a sort direction.
        /// </summary>
        Task<Tuple<string, int>> GetPaginatedBrands(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<string> ActiveInactiveData(long tagId, bool IsSelected, long registrationId);
    }
}
