/*
 * Serves camera-model records from the database context to callers as JSON: lookups by Url, Id or
 * brand, a searchable paged listing, and add, update, soft delete and active toggling. Every
 * method except GetPaginated writes its outcome into one shared ResponseModel field and returns
 * it, mostly serialized with Newtonsoft.Json. GetPaginated instead returns a serialized page
 * together with a total count. Rows with IsValid false are treated as deleted by the listing and
 * paging queries, and Add and CheckIfExists also require IsActive. Writes stamp the caller's
 * registration id and the local time before saving.
 */
using DatabaseLib;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using ModelLib.UtilityModel;

using System;
using System.Threading.Tasks;
using System.Linq;

using UtilityLib;
using UtilityLib.Extensions;
using UtilityLib.StaticMessages;

namespace  BusinessLib.CameraModels
{
    /// <summary>
    /// Implements ICameraModels over the injected DatabaseContext; one instance keeps one
    /// ResponseModel across all of its calls.
    /// </summary>
    public class CameraModelServices : ICameraModels
    {
        private readonly DatabaseContext _context;
        private WebLinkConfiguration Weblinks { get; }
        private Configration Configration { get; }
        /// <summary>
        /// Shared by every method and never reset, so a property set by one call, such as
        /// ErrorMessage or Data, stays in the output of later calls on the same instance unless a
        /// later call overwrites it.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new();
        public CameraModelServices(DatabaseContext DatabaseContext, IOptions<WebLinkConfiguration> Weblinks, IOptions<Configration> Configration)
        {
            _context = DatabaseContext;
            this.Weblinks = Weblinks.Value;
            this.Configration = Configration.Value;
        }

        /// <summary>
        /// Looks for an active, valid camera model with exactly this Url; when one is found, the
        /// row itself is serialized into Data, so the caller gets JSON nested inside the JSON
        /// response.
        /// </summary>
        public async Task<string> CheckIfExists(string Url)
        {
            try
            {
                // The same filter runs twice, once as AnyAsync and once as FirstOrDefaultAsync, so
                // a hit costs two database queries.
                if (await _context.CameraModels.Where(p => p.Url == Url && p.IsActive == true && p.IsValid == true).AnyAsync())
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(await _context.CameraModels.Where(p => p.Url == Url && p.IsActive == true && p.IsValid == true).FirstOrDefaultAsync());
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Url");
                }
            }
            catch (Exception)
            {
                throw;
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Returns one page of valid camera models as JSON together with the count of all matching
        /// valid rows, so the caller can work out how many pages there are.
        /// </summary>
        public async Task<Tuple<string, int>> GetPaginated(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            bool hasSearchText;
            try
            {
                // An empty or blank OrderBy falls back to ModifiedDate, and OrderDir defaults to
                // descending, so by default the most recently modified rows come first.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                int TotalCount = 0;
                // This is true for any text except the literal string "null". With empty text,
                // Contains("") matches every name, and with "null" each name is compared with
                // itself, so both cases return all valid rows.
                hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // Both sides are lowercased, so the search ignores case, and the count uses the
                // same filter as the page query so the two agree.
                TotalCount = await _context.CameraModels.Where(p => p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()) && p.IsValid == true).CountAsync();

              

                return new(

                      (await _context.CameraModels
                      .Where(p => p.IsValid == true && p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()))
                      .AsQueryable()
                      .OrderBy(OrderBy, OrderDir)
                      .Skip((PageNumber - 1) * PageSize)
                      .Take(PageSize)
                      .ToListAsync()
                      ).SerializeObjectWithLoopHandling()
                      , TotalCount
                      );
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Soft delete: the row stays in the table with IsValid set to false, which hides it from
        /// List, ListByBrandId and GetPaginated, while GetDataById still finds it by Id.
        /// </summary>
        public async Task<string> Delete(long Id, long registrationId)
        {
            if (!await _context.CameraModels.AnyAsync(p => p.CameraModelId == Id))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "CameraModel");
            }
            else
            {
                var DataToDelete = await _context.CameraModels.FindAsync(Id);
                if (DataToDelete != null)
                {
                    DataToDelete.IsValid = false;
                    DataToDelete.ModifiedBy = registrationId;
                    DataToDelete.ModifiedDate = DateTime.Now;
                    _context.Update(DataToDelete);

                    // SaveChangesAsync returns the number of rows written; any non-zero count
                    // converts to true, and zero means nothing was saved.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "CameraModel");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "CameraModel");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "CameraModel");
                }
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Sets IsActive to IsSelected with the same stamping and save as Delete. The success
        /// message says whether the row was turned on or off, and IsValid is left untouched.
        /// </summary>
        public async Task<string> ActiveInactiveData(long Id, bool IsSelected, long registrationId)
        {
            if (!await _context.CameraModels.AnyAsync(p => p.CameraModelId == Id))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "CameraModel");
            }
            else
            {
                var DataToDelete = await _context.CameraModels.FindAsync(Id);
                if (DataToDelete != null)
                {
                    DataToDelete.IsActive = IsSelected;
                    DataToDelete.ModifiedBy = registrationId;
                    DataToDelete.ModifiedDate = DateTime.Now;
                    _context.Update(DataToDelete);

                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = IsSelected ? Messages.DataActive.Replace("@Type", "CameraModel") : Messages.DataNotActive.Replace("@Type", "CameraModel");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "CameraModel");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "CameraModel");
                }
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Inserts a new camera model unless an active, valid row already uses the same Url;
        /// inactive or soft-deleted rows with that Url do not block the insert.
        /// </summary>
        public async Task<string> Add(ModelLib.DatabaseModels.CameraModels DataToAdd, long registrationId)
        {
            try
            {
                if (!await _context.CameraModels.Where(p => p.Url == DataToAdd.Url && p.IsActive == true && p.IsValid == true).AnyAsync())
                {
                    // CreatedBy and CreatedDate are set here, overriding whatever values the
                    // caller sent.
                    DataToAdd.CreatedBy = registrationId;
                    DataToAdd.CreatedDate = DateTime.Now;

                    await _context.AddAsync(DataToAdd);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.IsRedirect = true;
                        // The redirect path uses CameraModelId, which the database assigns during
                        // SaveChangesAsync, so the path has to be built after the save.
                        ResponseMessage.Url = "/admin/UpdateCameraModel/" + DataToAdd.CameraModelId.ToString();
                        ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(DataToAdd);
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "CameraModel");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "CameraModel");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "CameraModel");
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, Add turns an exception into a failed response with the
                // exception's message instead of rethrowing it.
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = ex.Message ?? ex.InnerException.Message;
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }
       
        /// <summary>
        /// Returns the ResponseModel object itself, not a JSON string. The query is untracked and
        /// does not filter on IsValid or IsActive, so deleted and inactive rows are returned too.
        /// </summary>
        public async Task<ResponseModel> GetDataById(long Id)
        {
            try
            {
                var Data = await _context.CameraModels.AsNoTracking().Where(p => p.CameraModelId == Id).FirstOrDefaultAsync();
                if (Data != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(Data);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "CameraModel");
                }

                return ResponseMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public async Task<string> List()
        {
            try
            {
                ResponseMessage.IsSuccess = true;
                // Lists every valid row, active or not, without tracking, since nothing is written
                // back.
                ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(await _context.CameraModels.Where(p => p.IsValid == true).AsNoTracking().ToListAsync());

            }
            catch (Exception)
            {
                throw;
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }
        public async Task<string> ListByBrandId(long BrandId)
        {
            try
            {
                ResponseMessage.IsSuccess = true;
                // Same as List but limited to one BrandId; a brand with no rows gives an empty
                // list with IsSuccess still true.
                ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(await _context.CameraModels.Where(p => p.IsValid == true && p.BrandId == BrandId).AsNoTracking().ToListAsync());

            }
            catch (Exception)
            {
                throw;
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Saves the caller's entity as a whole after checking that no other row shares its name or
        /// its Url, both compared without regard to case.
        /// </summary>
        public async Task<string> Update(ModelLib.DatabaseModels.CameraModels update, long registrationId)
        {
            // The name check runs first, so when both the name and the Url clash the caller sees
            // only the name message; neither check skips soft-deleted or inactive rows.
            if (await _context.CameraModels.AnyAsync(p => p.CameraModelId != update.CameraModelId && p.Name.ToLower().Equals(update.Name.ToLower())))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "CameraModel");
            }
            else if (await _context.CameraModels.AnyAsync(p => p.CameraModelId != update.CameraModelId && p.Url.ToLower().Equals(update.Url.ToLower())))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "CameraModel Url");
            }
            else
            {
                update.ModifiedBy = registrationId;
                update.ModifiedDate = DateTime.Now;

                // Update attaches the detached entity and marks all of its properties as modified,
                // so every field, including CreatedBy and CreatedDate, is written exactly as the
                // caller sent it.
                _context.Update(update);
                if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "CameraModel");
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "CameraModel");
                }
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }
       
    }
}
