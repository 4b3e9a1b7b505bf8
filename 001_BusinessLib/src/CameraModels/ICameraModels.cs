/*
 * Declares async camera model operations in the same shape as the blog set, plus ListByBrandId to
 * list the models under one brand. Each mutation carries the acting registrationId.
 */
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BusinessLib.CameraModels
{
    public interface ICameraModels
    {
        public Task<string> CheckIfExists(string Url);
        Task<Tuple<string, int>> GetPaginated(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc");
        Task<string> Delete(long Id, long registrationId);
        Task<string> ActiveInactiveData(long Id, bool IsSelected, long registrationId);
        Task<ResponseModel> GetDataById(long Id);
        Task<string> List();
        Task<string> ListByBrandId(long BrandId);
        /// <summary>
        /// The model type is fully qualified because the enclosing namespace
        /// BusinessLib.CameraModels would otherwise shadow it.
        /// </summary>
        Task<string> Add(ModelLib.DatabaseModels.CameraModels DataToAdd, long registrationId);
        Task<string> Update(ModelLib.DatabaseModels.CameraModels update, long registrationId);
    }
}
