/*
 * Handles create, soft delete, activation, lookup, paging and update of Category rows through the
 * injected EF Core DatabaseContext. Most methods write their outcome into the single ResponseModel
 * held by the instance and return it serialized as JSON; GetCategoryById returns the object
 * itself, and GetPaginatedCategory returns the page and total count. Records are never removed:
 * Delete clears IsValid, and ActiveInactiveData sets IsActive. Most lookups only count rows where
 * both flags are true. Because every call on one instance reuses the same ResponseModel, a field
 * that a method does not set keeps the value an earlier call left in it.
 */
using DatabaseLib;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using ModelLib.UtilityModel;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using UtilityLib;
using StaticMessages = UtilityLib.StaticMessages;
using UtilityLib.Extensions;

namespace BusinessLib.Categories
{
    /// <summary>
    /// Service behind ICategories. Each public method writes its result into ResponseMessage.
    /// </summary>
    public class CategoriesService : ICategories
    {
        private readonly DatabaseContext _context;
        private WebLinkConfiguration Weblinks { get; }
        private Configration Configration { get; }
        /// <summary>
        /// One response object per service instance, reused by every method rather than created per
        /// call.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        /// <summary>
        /// Both options values are unwrapped once here, so later reads see the configuration as it
        /// stood when the service was built.
        /// </summary>
        public CategoriesService(DatabaseContext DatabaseContext,
            IOptions<WebLinkConfiguration> Weblinks, IOptions<Configration> Configration)
        {
            _context = DatabaseContext;
            this.Weblinks = Weblinks.Value;
            this.Configration = Configration.Value;
        }
        public async Task<string> Add(Category Category, long registrationId)
        {
            try
            {
                // A Url counts as taken only by a row that is both active and valid, so a
                // soft-deleted or inactive row with the same Url does not block the insert.
                var add = _context.Categories.Where(p => p.Url == Category.Url && p.IsActive == true && p.IsValid == true);
                if (!(await add.AnyAsync()))
                {
                    Category.CreatedBy = registrationId;
                    // CreatedDate uses local server time (DateTime.Now), not UTC.
                    Category.CreatedDate = DateTime.Now;
                    await _context.AddAsync(Category);
                    // SaveChangesAsync returns the number of rows written, and Convert.ToBoolean
                    // treats any nonzero count as success, so 1 becomes true and 0 becomes false.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        // Data carries the saved entity, including any key the database generated
                        // during the save.
                        ResponseMessage.Data = JsonConvert.SerializeObject(Category);
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataAdded.Replace("@Type", "Category");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotAdded.Replace("@Type", "Category");
                    }

                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", "Category");
                }
            }
            catch (Exception e)
            {
                ResponseMessage.IsSuccess = false;
                // This method catches the exception and reports its message in the JSON.
                // GetPaginatedCategory, GetCategoryById, List and CheckIfCategoryExists rethrow
                // instead.
                ResponseMessage.ErrorMessage = e.Message != null ? e.Message : e.InnerException.Message;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> Delete(long Id,long registrationId)
        {
            // The existence check ignores IsValid and IsActive, so an already deleted category
            // passes it and is marked deleted again.
            if (!(await _context.Categories.AnyAsync(p => p.CategoryId == Id)))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "Category");
            }
            else
            {
                // FindAsync can return an entity the context already tracks without a second
                // query, and the null branch below covers a row that is gone by this point.
                Category Data = await _context.Categories.FindAsync(Id);
                if (Data != null)
                {
                    // Soft delete: the row stays in the table, and lookups that filter on IsValid
                    // stop returning it.
                    Data.IsValid = false;
                    Data.ModifiedBy = registrationId;
                    Data.ModifiedDate = DateTime.Now;
                    _context.Update(Data);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataDeleted.Replace("@Type", "Category");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotDeleted.Replace("@Type", "Category");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "Category");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// IsSelected becomes the new IsActive value. true reports DataActive and false reports
        /// DataNotActive.
        /// </summary>
        public async Task<string> ActiveInactiveData(long Id, bool IsSelected, long registrationId)
        {
            if (!(await _context.Categories.AnyAsync(p => p.CategoryId == Id)))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "Category");
            }
            else
            {
                Category Data = await _context.Categories.FindAsync(Id);
                if (Data != null)
                {
                    Data.IsActive = IsSelected;
                    Data.ModifiedBy = registrationId;
                    Data.ModifiedDate = DateTime.Now;
                    _context.Update(Data);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = IsSelected ? StaticMessages.Messages.DataActive.Replace("@Type", "Category") : StaticMessages.Messages.DataNotActive.Replace("@Type", "Category");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        // A save that wrote no rows is reported as DataNotFound, not as a failed
                        // update.
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "Category");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "Category");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Returns one page of valid categories serialized with loop handling, paired with the
        /// count of all matching rows so the caller can work out the page count.
        /// </summary>
        public async Task<Tuple<string, int>> GetPaginatedCategory(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                bool hasSearchText;
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    // With no sort column given, the default is ModifiedDate, and OrderDir
                    // defaults to descending.
                    OrderBy = "ModifiedDate";
                }

                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    // Whitespace-only or null search text becomes empty here. Contains("") is true
                    // for every name, so no filter is applied.
                    SearchText = string.Empty;
                }

                int TotalCount = 0;
                var List = new System.Collections.Generic.List<Category>();
                // After the step above, hasSearchText is false only when SearchText is exactly
                // "null". In that case each name is compared with itself, which also matches every
                // row. For "Shoe", names are lower-cased and matched on the substring "shoe".
                hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // The total counts every valid match across all pages, without paging, so it can
                // exceed PageSize.
                TotalCount = await _context.Categories
                .Where(p => p.CategoryName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.CategoryName.ToLower()) && p.IsValid == true)
                .CountAsync();

                // The filter must stay the same as the count query above, or the total will not
                // agree with the pages.
                List = await _context.Categories.Where(p => p.IsValid == true && p.CategoryName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.CategoryName.ToLower()))
                               .AsQueryable().OrderBy(OrderBy, OrderDir)
                               .Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                return new Tuple<string, int>(List.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<ResponseModel> GetCategoryById(long Id)
        {
            try
            {
                // AsNoTracking reads the row without attaching it, so a later Update of another
                // instance with the same key will not clash with it. IsValid is not checked, so
                // soft-deleted categories are still returned.
                Category data = await _context.Categories.AsNoTracking().Where(p => p.CategoryId == Id).FirstOrDefaultAsync();
                if (data != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(data);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "Category");
                }
                return ResponseMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns all categories that are both valid and active, sorted by name. An empty set is
        /// reported as NoDataFound, not as success with an empty list.
        /// </summary>
        public async Task<string> List()
        {
            try
            {
                // The count and the list are two separate queries, so rows can change between
                // them.
                if (await _context.Categories.CountAsync(p => p.IsValid == true && p.IsActive == true) > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(await _context.Categories.Where(p => p.IsValid == true && p.IsActive == true).OrderBy(p => p.CategoryName).ToListAsync());
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.NoDataFound.Replace("@Type", "Category");
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> CheckIfCategoryExists(string Url)
        {
            try
            {
                // Matches the exact Url on an active, valid row, the same rule Add uses to refuse
                // duplicates.
                if ((await _context.Categories.Where(p => p.Url == Url && p.IsActive == true && p.IsValid == true).AnyAsync()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(await _context.Categories.Where(p => p.Url == Url && p.IsActive == true && p.IsValid == true).FirstOrDefaultAsync());
                }
                else
                {
                    // On a miss only IsSuccess is set. ErrorMessage and Data keep whatever earlier
                    // calls on this instance left in them.
                    ResponseMessage.IsSuccess = false;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Replaces the stored row with the passed entity. The CategoryId must already exist, and
        /// fields the caller leaves unset are written as their defaults.
        /// </summary>
        public async Task<string> Update(Category Category, long registrationId)
        {
            Category.ModifiedDate = DateTime.Now;
            Category.ModifiedBy = registrationId;
            // The name check is case-insensitive and ignores IsValid and IsActive, so a
            // soft-deleted category with the same name still blocks the rename.
            if (await _context.Categories.AnyAsync(p => p.CategoryId != Category.CategoryId && p.CategoryName.ToLower().Equals(Category.CategoryName.ToLower())))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", "Category");
            }
            else
            {
                // The Url is checked only after the name passes. It is compared case-insensitively
                // against every other row, unlike Add, which compares exactly and only against
                // active, valid rows.
                if (await _context.Categories.AnyAsync(p => p.CategoryId != Category.CategoryId && p.Url.ToLower().Equals(Category.Url.ToLower())))
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", "Category Url");
                }
                else
                {
                    // Update attaches the detached entity as modified, so every column is written
                    // from the passed object.
                    _context.Update(Category);
                    Category.ModifiedBy = registrationId;
                    Category.ModifiedDate = DateTime.Now;
                    _context.Update(Category);
                    // A nonzero number of written rows counts as success, the same rule as in Add.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataUpdated.Replace("@Type", "Category");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotUpdated.Replace("@Type", "Category");
                    }
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
    }
}
