/*
 * Declares the async blog operations: URL existence checks, paged and full listings, add, update,
 * delete, active toggling, lookup by id or URL, and enquiry submission. Each mutating call also
 * takes the acting registrationId, and most results come back as a string.
 */
using ModelLib.DatabaseModels;
using System;
using System.Threading.Tasks;

namespace BusinessLib.Blogs
{
    public interface IBlog
    {
        public Task<string> CheckIfExists(string Url);
        Task<Tuple<string, int>> GetPaginated(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc");
        Task<string> Delete(long Id, long registrationId);
        Task<string> ActiveInactiveData(long Id, bool IsSelected, long registrationId);
        Task<ModelLib.ResponseModel.ResponseModel> GetDataById(long Id);
        Task<string> List();
        Task<string> FrontEndList();
        /// <summary>
        /// The model type is fully qualified because, inside namespace BusinessLib.Blogs, the bare
        /// name Blogs would resolve to the namespace rather than the model.
        /// </summary>
        Task<string> Add(ModelLib.DatabaseModels.Blogs Add, long registrationId);
        Task<string> Update(ModelLib.DatabaseModels.Blogs update, long registrationId);
        Task<string> BlogDetailByUrl(string Url);
        Task<string> Addenquery(string FullName, string Email, string Mobile, string Message, long RegistrationID, string EmailId);
        Task<string> Addofferenquery(string FullName, string Email, string Mobile, string Message);
        Task<string> GetvendordataById(long RegistrationID);
    }
}
