/*
 * Handles tag and user records through the Entity Framework context. It adds, edits, soft-deletes
 * and toggles tags, soft-deletes and lists users, pages both with a text search, and builds tag
 * detail data from image–tag mappings. Each method queries _context and fills the one shared
 * ResponseMessage instance. Most methods return that instance serialized to a JSON string,
 * GetTagById and GetTagByUrl return the object itself, and the paging methods return a JSON page
 * with a total count. Writes stamp audit fields with the caller's registrationId and the local
 * clock, and deletes only clear IsValid, so rows stay in the table.
 */
using DatabaseLib;
using ModelLib.DatabaseModels;
using ModelLib.DatabaseResponse;
using ModelLib.ResponseModel;
using ModelLib.UtilityModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using UtilityLib.Extensions;
using UtilityLib.StaticMessages;

namespace BusinessLib.Tags
{
    /// <summary>
    /// Implements ITags, and every public method here returns either a JSON string, a response
    /// object or a JSON page with its count.
    /// </summary>
    public class TagsService : ITags
    {
        /// <summary>
        /// The database context that every query and save in this class runs through.
        /// </summary>
        private readonly DatabaseContext _context;
        /// <summary>
        /// A single response object shared by every method of this service instance, each of which
        /// sets IsSuccess and a message or Data on it before returning it.
        /// </summary>
        readonly ModelLib.ResponseModel.ResponseModel ResponseMessage = new ModelLib.ResponseModel.ResponseModel();
        private WebLinkConfiguration Weblinks { get; set; }
        private Configration Configration { get; set; }
        /// <summary>
        /// The two option values are read once, through .Value, and kept for the life of the
        /// service.
        /// </summary>
        public TagsService(DatabaseContext DatabaseContext, IOptions<WebLinkConfiguration> Weblinks, IOptions<Configration> Configration)
        {
            this._context = DatabaseContext;
            this.Weblinks = Weblinks.Value;
            this.Configration = Configration.Value;
        }

        #region Add Tag

        //Tag Add
        public async Task<string> Add(ModelLib.DatabaseModels.Tags tags, long registrationId)
        {
            try
            {
                // The duplicate check compares Url exactly and counts only tags that are both
                // active and valid, so a tag whose Url matches an inactive or soft-deleted row is
                // still added.
                var add = _context.Tags.Where(p => p.Url == tags.Url && p.IsActive == true && p.IsValid == true);
                if (!await add.AnyAsync())
                {
                    
                    //Base Class Properties
                    tags.CreatedBy = registrationId;
                    // CreatedDate uses local server time, not UTC, like every other timestamp set
                    // in this class.
                    tags.CreatedDate = System.DateTime.Now;
                    await _context.AddAsync(tags);
                        // SaveChangesAsync returns the number of rows written, and
                        // Convert.ToBoolean treats any nonzero count as success and zero as
                        // failure.
                        if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                        {
                            ResponseMessage.IsSuccess = true;
                            // Data carries the saved tag, including any key the database assigned
                            // during the save.
                            ResponseMessage.Data = tags.SerializeObjectWithLoopHandling();
                            // The shared message templates hold an @Type placeholder, which is
                            // replaced with the entity name; the same pattern appears throughout
                            // the class.
                            ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Tag");
                        }
                        else
                        {
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Tag");
                        } 
                }
                else
                {
                    ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Tag");
                }
            }
            catch (Exception ex)
            {
                ResponseMessage.IsSuccess = false;
                // Only this method catches exceptions into the response; the others either rethrow
                // or let them propagate.
                ResponseMessage.ErrorMessage = ex.Message == null ? ex.InnerException.Message : ex.Message;
            }

            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        //End

        #endregion

        #region Delete Tag 

        /// <summary>
        /// Deletes Tag by setting IsValid as false
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="registrationId"></param>
        /// <returns>Success or failure message</returns>
        public async Task<string> Delete(long tagId, long registrationId)
        {

            // The existence check has no IsValid filter, so a tag already soft-deleted still
            // passes and is saved again with fresh Modified fields.
            if (!await _context.Tags.AnyAsync(p => p.TagId == tagId))
            {
                ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tags");
            }
            else
            {
                // FindAsync looks up by primary key and returns an already tracked instance if the
                // context has one, before it queries the database.
                var data = await _context.Tags.FindAsync(tagId);
                    if (data != null)
                    {
                        //Base Class Properties
                        data.IsValid = false;
                        // A soft delete keeps the row and records who changed it and when, instead
                        // of removing it.
                        data.ModifiedBy = registrationId;
                        data.ModifiedDate = System.DateTime.Now;
                        // Update marks every column of the entity as modified, so the whole row is
                        // written, not only the three fields set above.
                        _context.Update(data);
                        if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                        {
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Tag");
                        }
                        else
                        {
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Tag");
                        }
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
                    }
                
            }

            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        //End
        /// <summary>
        /// Deletes User by setting IsValid as false
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="registrationId"></param>
        /// <returns>Success or failure message</returns>
        public async Task<string> DeleteUser(long UserId, long registrationId)
        {

            // The user counterpart of Delete, working on Registrations by RegistrationID with the
            // same soft-delete steps.
            if (!await _context.Registrations.AnyAsync(p => p.RegistrationID == UserId))
            {
                ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
            }
            else
            {
                var data = await _context.Registrations.FindAsync(UserId);
                     if (data != null)
                     {
                        //Base Class Properties
                        data.IsValid = false;
                        data.ModifiedBy = registrationId;
                        data.ModifiedDate = System.DateTime.Now;
                        _context.Update(data);
                         if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                         {
                             ResponseMessage.IsSuccess = true;
                             ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "User");
                         }
                         else
                         {
                             ResponseMessage.IsSuccess = false;
                             ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "User");
                         }
                     }
                     else
                     {
                         ResponseMessage.IsSuccess = false;
                         ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
                     }
             }
            
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        #endregion

        /// <summary>
        /// Activates or Deactivates Tag
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="registrationId"></param>
        /// <returns>Success or failure message</returns>
        public async Task<string> ActiveInactiveData(long tagId,bool IsSelected, long registrationId)
        {
            // The tag only needs to exist here, so a soft-deleted tag can still be activated or
            // deactivated.
            if (!await _context.Tags.AnyAsync(p => p.TagId == tagId))
            {
                ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tags");
            }
            else
            {
                var data = await _context.Tags.FindAsync(tagId);
                    if (data != null)
                    {
                        //Base Class Properties
                        data.IsActive = IsSelected;
                        data.ModifiedBy = registrationId;
                        data.ModifiedDate = System.DateTime.Now;
                        _context.Update(data);

                        if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                        {
                            ResponseMessage.IsSuccess = true;
                            // The success text depends on the new state, reporting the tag as
                            // active when IsSelected is true and as not active otherwise.
                            ResponseMessage.SuccessMessage = IsSelected ? Messages.DataActive.Replace("@Type", "Tag") : Messages.DataNotActive.Replace("@Type", "Tag");
                        }
                        else
                        {
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
                        }
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
                    }
               
            }

            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        #region Pagination
        /// <summary>
        /// Fetches Paginated Tags based on search, page length,orderBy
        /// </summary>
        /// <param name="searchText"></param>
        /// <param name="PageNumber"></param>
        /// <param name="PageSize"></param>
        /// <param name="OrderBy"></param>
        /// <param name="OrderDir"></param>
        /// <returns>List of Tags</returns>
        public async Task<Tuple<string, int>> GetPaginatedTags(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc"
            )
        {
            try
            {

                // With no column given, results are ordered by ModifiedDate, and OrderDir defaults
                // to descending in the signature.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                int TotalCount = 0;

                // hasSearchText is false only when SearchText is the literal text null; in that
                // case each TagName is compared with itself, so no name filter applies.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // The total is counted with the same name and IsValid filter as the page query but
                // before Skip and Take, so it reports all matches for the pager, not just this
                // page.
                TotalCount = await _context.Tags.Where(p => p.TagName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.TagName.ToLower()) && p.IsValid == true).CountAsync();

                // Paging example: PageNumber 3 with PageSize 10 skips 20 rows and takes 10, giving
                // matches 21 to 30 in the chosen order; the ordering uses the string-based OrderBy
                // extension with the column name and direction.
                return new Tuple<string, int>((await _context.Tags.Where(p => p.IsValid == true && p.TagName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.TagName.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync()).SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception with its stack trace, so callers
                // handle errors from this method.
                throw;
            }

        }
        #endregion
        /// <summary>
        /// Fetches Paginated Users based on search,page length,OrderBy
        /// </summary>
        /// <param name="SearchText"></param>
        /// <param name="PageNumber"></param>
        /// <param name="PageSize"></param>
        /// <param name="OrderBy"></param>
        /// <param name="OrderDir"></param>
        /// <returns>List of Users</returns>
        public async Task<Tuple<string, int>> GetPaginatedUsers(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc"
            )
        {
            try
            {

                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                int TotalCount = 0;

                // Same rule as in GetPaginatedTags: only the literal text null turns off the Name
                // filter.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // Users with UserType 1 are left out of both the count and the page, along with
                // soft-deleted users.
                TotalCount = await _context.Registrations.Where(p => p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()) && p.IsValid == true && p.UserType != 1).CountAsync();

                // The page is built exactly as for tags: filter, order by the given column, skip
                // (PageNumber - 1) * PageSize rows, then take PageSize.
                return new Tuple<string, int>((await _context.Registrations.Where(p => p.IsValid == true && p.UserType != 1 && p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync()).SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }

        }
        #region GetById

        /// <summary>
        /// Fetches Tag by Id
        /// </summary>
        /// <param name="tagId"></param>
        /// <returns>Tag details object</returns>
        public async Task<ModelLib.ResponseModel.ResponseModel> GetTagById(long tagId)
        {
            try
            {
                // AsNoTracking reads the row without attaching it to the context, so a later
                // Update of the same tag on this context does not find a tracked copy.
                var data = await _context.Tags.AsNoTracking().Where(p => p.TagId == tagId).FirstOrDefaultAsync();
                if (data != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = data.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
                }
                // Unlike most methods, the response object itself is returned, with the tag
                // serialized only inside Data.
                return ResponseMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //End
        #endregion

        /// <summary>
        /// Fetches Tag by Url
        /// </summary>
        /// <param name="Url"></param>
        /// <returns>Tag details object</returns>
        public async Task<ModelLib.ResponseModel.ResponseModel> GetTagByUrl(string Url)
        {
            try
            {
                // Both the stored Url and the argument are lowercased, as Update compares them.
                var data = await _context.Tags.AsNoTracking().Where(p => p.Url.ToLower().Equals(Url.ToLower())).FirstOrDefaultAsync();
                if (data != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = data.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
                }
                return ResponseMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region List
        /// <summary>
        /// Fetches Tags based on status
        /// </summary>
        /// <returns>List of Tags</returns>
        public async Task<string> List()
        {
            try
            {
                // The existence check and the fetch use the same active-and-valid filter, so Data
                // is set only when at least one tag qualifies.
                if (await _context.Tags.AnyAsync(p => p.IsValid == true && p.IsActive == true))
                {
                    ResponseMessage.IsSuccess = true;
                    // Tags are ordered alphabetically by TagName.
                    ResponseMessage.Data = (await _context.Tags.Where(p => p.IsValid == true && p.IsActive == true).OrderBy(p => p.TagName).ToListAsync()).SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Tags");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        #endregion

        #region UserList
        /// <summary>
        /// Fetches valid Users except administrators
        /// </summary>
        /// <returns>List of Users</returns>
        public async Task<string> UserList()
        {
            try
            {
                // This count includes valid users of every type, so when only UserType 1 users are
                // valid the method still succeeds with an empty list.
                if (await _context.Registrations.CountAsync(p => p.IsValid == true) > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    // All valid registrations are loaded first, then UserType 1 is removed in
                    // memory, and the projection limits the serialized output to the listed
                    // fields, leaving out any others on the Registrations entity.
                    ResponseMessage.Data = (await _context.Registrations.Where(p => p.IsValid == true).ToListAsync()).Where(p => p.UserType != 1).Select(p => new { p.RegistrationID,p.Name,p.UserName,p.Email,p.MobileNumber,p.UserType,p.IsProfileComplete,p.IsMobileVerified,p.IsEmailVerified,p.IsValid,p.OrgID,p.Remarks,p.CreatedDate,p.ModifiedDate }).SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        #endregion
        #region Update

        /// <summary>
        /// Check if Tag alrady exists
        /// </summary>
        /// <param name="tagUrl"></param>
        /// <returns>Success or failure message</returns>
        public async Task<string> CheckIfTagExists(string tagUrl)
        {
            try
            {
                
                    // Matching is the same as Add's duplicate check: exact Url, active and valid.
                    if (await _context.Tags.Where(p => p.Url == tagUrl && p.IsActive == true && p.IsValid == true).AnyAsync())
                    {
                        ResponseMessage.IsSuccess = true;
                        // The same filter runs a second time to fetch the tag the check found.
                        ResponseMessage.Data = (await _context.Tags.Where(p => p.Url == tagUrl && p.IsActive == true && p.IsValid == true).FirstOrDefaultAsync()).SerializeObjectWithLoopHandling();
                    }
                    else
                    {
                        // When no tag matches, only IsSuccess is set, and Data and the messages
                        // are left as they were on the shared response.
                        ResponseMessage.IsSuccess = false;
                    }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        /// <summary>
        /// Updates Tag based on tagId
        /// </summary>
        /// <param name="tags"></param>
        /// <returns>Success or failure message</returns>
        public async Task<string> Update(ModelLib.DatabaseModels.Tags tags, long registrationId)
        {
            // Both uniqueness checks ignore case and skip only the tag being edited; they do not
            // filter on IsValid or IsActive, so soft-deleted tags still block a name or Url.
            if (await _context.Tags.AnyAsync(p => p.TagId != tags.TagId && p.TagName.ToLower().Equals(tags.TagName.ToLower())))
            {
                ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Tag");
            }
            else
            {
                // A clash of TagName is reported before a clash of Url; the Url check runs only
                // after the name passes.
                if (await _context.Tags.AnyAsync(p => p.TagId != tags.TagId && p.Url.ToLower().Equals(tags.Url.ToLower())))
                {
                    ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Tag Url");
                }
                else
                {
                    // Update attaches the incoming object and marks all its columns modified, so
                    // every field, CreatedBy and CreatedDate included, is written from what the
                    // caller sent.
                    _context.Update(tags);
                    //Base Class Properties
                        tags.ModifiedBy = registrationId;
                        // The second Update call below repeats the first after the audit fields
                        // are set, and the entity is already in the Modified state by then.
                        tags.ModifiedDate = DateTime.Now;
                        _context.Update(tags);
                        if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                        {
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Tag");
                        }
                        else
                        {
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Tag");
                        }
                }
            }

            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        #endregion
        #region DetailPage
        /// <summary>
        /// Returns the image–tag mappings for one tag id, with the tag and image loaded on each
        /// mapping and only valid images kept.
        /// </summary>
        public async Task<string> DetailsbyId(long TagId)
        {
            try
            {
                
                // This check looks only at mappings, so a tag whose mapped images are all invalid
                // still succeeds with an empty list.
                if (await _context.ImageTagMappings.AnyAsync(p => p.TagId == TagId))
                {
                    // Both Include calls load the navigation properties in the same query, so the
                    // serialized mappings contain the tag and image objects.
                    var data = await _context.ImageTagMappings.Include(p => p.Tags).Include(p => p.ImageUploads).Where(p => p.TagId == TagId && p.ImageUploads.IsValid == true).ToListAsync();
                    ResponseMessage.IsSuccess = true;
                    // This method serializes with JsonConvert directly, not with the
                    // SerializeObjectWithLoopHandling extension used elsewhere.
                    ResponseMessage.Data =JsonConvert.SerializeObject(data);
                }

              else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tags");
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Builds a TagDetailPage for the tag matching TagUrl: the tag itself plus its mappings to
        /// valid images, each with the uploading user loaded.
        /// </summary>
        public async Task<string> DetailsbyUrl(string TagUrl)
        {
            try
            {
                // The lowercased Url must equal TagUrl, and only active, valid tags count.
                if (await _context.Tags.AnyAsync(p => p.Url.ToLower() == TagUrl && p.IsActive == true && p.IsValid == true))
                {
                    // The page object is filled in two steps, the tag first and then the mappings,
                    // because the mapping query needs the tag's TagId.
                    TagDetailPage TagDetailPage = new TagDetailPage();
                    // This lookup is synchronous, unlike the rest of the method.
                    TagDetailPage.Tags = _context.Tags.FirstOrDefault(p => p.Url.ToLower() == TagUrl && p.IsActive == true && p.IsValid == true);
                    // ThenInclude loads CreatedUser on each ImageUploads, so the detail page can
                    // show who uploaded each image.
                    var data = await _context.ImageTagMappings.Include(p => p.Tags).Include(p => p.ImageUploads).ThenInclude(p=>p.CreatedUser).Where(p => p.TagId == TagDetailPage.Tags.TagId && p.ImageUploads.IsValid == true).ToListAsync();
                    TagDetailPage.ImageUploads = data;
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = TagDetailPage.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tags");
                }
                // The whole response is serialized with JsonConvert, while Data inside it was
                // built with SerializeObjectWithLoopHandling, so Data holds a JSON string nested
                // inside the outer JSON.
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;

            }
        }

        #endregion
    }
}
