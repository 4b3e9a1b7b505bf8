/*
 * Declares async image operations: filtered paged listings, upload with a string of tag ids, full
 * and per-user listings, text searches, home page data and deletion.
 */
using ModelLib.DatabaseModels;
using System;
using System.Threading.Tasks;

namespace BusinessLib.Images
{
    public interface IImages
    {
        /// <summary>
        /// Filters by camera model, category, tag and user ids together with free text before
        /// paging; OrderDir defaults to "desc".
        /// </summary>
        Task<Tuple<string, int>> GetPaginated(long CameraModelId, long Category, long Tags, long User, string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc");
        Task<Tuple<string, int>> GetPaginatedByUser(long User, string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc");
        Task<string> ImagesAdd(ImageUploads imageUploads, long RegistrationId, string TagIds);

        Task<string> ImagesList();
        Task<string> ImagesListById(long userId);
        Task<string> WebSearch(string Text);
        Task<string> CompleteSearch(string SearchText);
        Task<string> HomePageData();
        /// <summary>
        /// Images are keyed by a Guid here, unlike the long ids the other catalog entities use.
        /// </summary>
        Task<string> DeleteImage(Guid Id, long registrationId);
    }
}
