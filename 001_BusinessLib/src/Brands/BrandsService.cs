/*
 * Manages brand records through an EF Core database context and reports each outcome as a
 * ResponseModel. Most methods return that model as a JSON string, GetBrandById returns the model
 * itself, and GetPaginatedBrands returns a tuple. Rows are never removed: Delete clears IsValid
 * and ActiveInactiveData sets IsActive, and the listing and URL checks read these two flags to
 * decide which brands count. Add and CheckIfTagExists match URLs the same way, looking for an
 * exact URL among active, valid brands. All methods except GetPaginatedBrands write into one
 * ResponseModel field held by the service instance, and none of them resets it first.
 */
using DatabaseLib;
using UtilityLib;
using UtilityLib.StaticMessages;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ModelLib.ResponseModel;
using ModelLib.UtilityModel;
using ModelLib;
using ModelLib.DatabaseModels;
using UtilityLib.Extensions;

namespace BusinessLib.Brands
{
    using Brands = ModelLib.DatabaseModels.Brands;

    public class BrandsService : IBrands
    {
        private readonly DatabaseLib.DatabaseContext _context;
        private WebLinkConfiguration Weblinks { get; }
        private Configration Configration { get; }
        /// <summary>
        /// This one object is shared by every call on this instance, and its fields are only
        /// assigned, never cleared. A value left by an earlier call stays in the JSON of a later
        /// call that does not set it. For example, a failed Update after a successful List still
        /// carries the list in Data.
        /// </summary>
        readonly ResponseModel ResponseMessage = new ResponseModel();
        public BrandsService(DatabaseContext DatabaseContext, IOptions<WebLinkConfiguration> Weblinks, IOptions<Configration> Configration)
        {
            _context = DatabaseContext;
            this.Weblinks = Weblinks.Value;
            this.Configration = Configration.Value;
        }


        public async Task<string> Add(Brands brands, long registrationId)
        {
            try
            {
                // The URL is unique only among brands that are both active and valid. A URL held
                // by an inactive or deleted brand can be used again. If a match is found, nothing
                // is saved and the brand is refused as already existing.
                if (!(await _context.Brands.Where(p => p.BrandUrl == brands.BrandUrl && p.IsActive == true && p.IsValid == true).AnyAsync()))
                {
                    // The audit fields are set here rather than taken from the caller, and
                    // DateTime.Now gives local server time.
                    brands.CreatedBy = registrationId;
                    brands.CreatedDate = DateTime.Now;
                    await _context.AddAsync(brands);
                    // SaveChangesAsync returns the number of rows written, and Convert.ToBoolean
                    // maps 0 to false and any other count to true, so one inserted row counts as
                    // success.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.Data = JsonConvert.SerializeObject(brands);
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Brand");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Brand");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Brand");
                }
            }
            catch (Exception ex)
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = ex.Message ?? ex.InnerException.Message;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> List()
        {
            try
            {
                // Only brands that are both valid (not deleted) and active are returned, and
                // AsNoTracking reads them without attaching them to the context.
                List<Brands> brands = await _context.Brands.AsNoTracking().Where(p => p.IsValid == true && p.IsActive == true).ToListAsync();
                // An empty result is reported as a failure with DataNotFound rather than as a
                // success with an empty list.
                if (brands.Count > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(brands);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Brand");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> Update(Brands brands, long registrationId)
        {
            
            // Unlike Add, duplicates here are compared case-insensitively against every other
            // brand, including inactive and deleted ones. The name is checked before the URL, so
            // when both clash the message names Brand. Excluding the same BrandId lets a brand
            // keep its own name and URL.
            if (await _context.Brands.AnyAsync(p => p.BrandId != brands.BrandId && p.BrandName.ToLower().Equals(brands.BrandName.ToLower())))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Brand");
            }
            else if (await _context.Brands.AnyAsync(p => p.BrandId != brands.BrandId && p.BrandUrl.ToLower().Equals(brands.BrandUrl.ToLower())))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Brand Url");
            }
            else
            {
                // Update attaches the incoming object and marks all its properties modified, so
                // the whole row is overwritten with what the caller sent, including CreatedBy and
                // CreatedDate.
                _context.Update(brands);
                brands.ModifiedBy = registrationId;
                brands.ModifiedDate = DateTime.Now;
                _context.Update(brands);
                if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Brand");
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "");
                }
            }

            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> ActiveInactiveData(long brandid, bool IsSelected, long registrationId)
        {
            // Existence is checked first so that a missing id returns DataNotFound without loading
            // anything, and FindAsync then loads the tracked row to change.
            if (!await _context.Brands.AnyAsync(p => p.BrandId == brandid))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Brand");
            }
            else
            {
                var existing = await _context.Brands.FindAsync(brandid);

                if (existing != null)
                {
                    // Only IsActive and the modification audit fields change while IsValid is left
                    // as it is, so a deleted brand set active here still stays out of List.
                    existing.IsActive = IsSelected;
                    existing.ModifiedBy = registrationId;
                    existing.ModifiedDate = DateTime.Now;
                    _context.Update(existing);

                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        // The success message follows the new state: true gives DataActive and
                        // false gives DataNotActive.
                        ResponseMessage.SuccessMessage = IsSelected ? Messages.DataActive.Replace("@Type", "brand") : Messages.DataNotActive.Replace("@Type", "Brand");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Brand");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        public async Task<string> Delete(long brandId, long registrationId)
        {

            if (!await _context.Brands.AnyAsync(p => p.BrandId == brandId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Brand");
            }
            else
            {
                var existing = await _context.Brands.FindAsync(brandId);

                if (existing != null)
                {
                    // This is a soft delete. Clearing IsValid hides the brand from List, from
                    // Add's URL check and from the paginated results, but GetBrandById and
                    // Update's duplicate check still see it.
                    existing.IsValid = false;
                    existing.ModifiedBy = registrationId;
                    existing.ModifiedDate = DateTime.Now;
                    _context.Update(existing);

                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Brand");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Brand");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<ResponseModel> GetBrandById(long brandid)
        {
            try
            {
                // There is no IsActive or IsValid filter here, so inactive and deleted brands are
                // returned too.
                Brands brands = await _context.Brands.AsNoTracking().Where(p => p.BrandId == brandid).FirstOrDefaultAsync();
                if (brands != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(brands);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Brand");
                }
                // This returns the shared ResponseModel object itself rather than JSON, so the
                // caller holds the same instance that later calls on this service write into.
                return ResponseMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public async Task<string> CheckIfTagExists(string BrandUrl)
        {
            // This is the same match as Add's guard, an exact URL among active, valid brands, so
            // IsSuccess true means Add would refuse this URL. Data is set only when a brand is
            // found, so a miss can still carry Data from an earlier call.
            var brand = await _context.Brands.Where(p => p.BrandUrl == BrandUrl && p.IsActive == true && p.IsValid == true).FirstOrDefaultAsync();
            ResponseMessage.IsSuccess = brand != null;
            if (brand != null)
            {
                ResponseMessage.Data = brand.SerializeObjectWithLoopHandling();
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        public async Task<Tuple<string, int>> GetPaginatedBrands(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                // With no column given, results sort by ModifiedDate, and OrderDir defaults to
                // desc.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                int TotalCount = 0;
                List<Brands> lstbrands = new List<Brands>();
                // hasSearchText is false only when SearchText is the literal text "null", and then
                // each name is compared with itself, so every valid brand matches. An empty
                // SearchText keeps it true, and Contains with an empty string also matches every
                // name.
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // The total counts all valid brands that match the search, active or not, which is
                // the same filter as the page query below, so it fits the pages returned.
                TotalCount = await _context.Brands.Where(p => p.BrandName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.BrandName.ToLower())
                                                 && p.IsValid == true)
                                                 .CountAsync();

                // Page numbers start at 1: PageNumber 3 with PageSize 10 skips 20 rows and takes
                // rows 21 to 30. OrderBy with a column name and direction comes from
                // UtilityLib.Extensions and is applied before paging, so the pages follow that
                // order.
                lstbrands = await _context.Brands.Where(p=>p.IsValid == true && p.BrandName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.BrandName.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();

                var returnResult = lstbrands.SerializeObjectWithLoopHandling();
                return new Tuple<string, int>(returnResult, TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
