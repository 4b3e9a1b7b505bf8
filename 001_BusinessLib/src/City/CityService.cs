/*
 * Adds, looks up, renames, soft-deletes, lists, pages and checks City rows through the injected EF
 * Core DatabaseContext. Most methods fill the shared ResponseMessage with IsSuccess and one of a
 * success message, an error message or a JSON Data payload, then serialize it with Json.NET. The
 * paging method instead returns a tuple of serialized rows and a total count. Deletion only sets
 * IsValid to false, so the listing, paging and duplicate queries filter on IsValid == true. Each
 * Messages template has its "@Type" placeholder replaced with the entity name.
 */
using Newtonsoft.Json;
using DatabaseLib;
using Microsoft.EntityFrameworkCore;
using ModelLib;
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UtilityLib.Extensions;
using UtilityLib.StaticMessages;

namespace BusinessLib.City
{
    public class CityService : ICity
    {
        readonly DatabaseContext _context;
        /// <summary>
        /// One ResponseModel lives as long as the service instance, and each method writes only
        /// some of its fields. A field set by an earlier call on the same instance, such as
        /// ErrorMessage, therefore still appears in later serialized results.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        public CityService(DatabaseContext DatabaseContext)//need to use this injected context as it is already configured with connstr etc
        {
            _context = DatabaseContext;
        }

        #region CRUD
        /// <summary>
        /// Only a valid City with exactly the same text blocks the insert; a soft-deleted row with
        /// that name does not.
        /// </summary>
        public async Task<string> Add(string city)
        {
            try
            {
                if (_context.City.Any(p => p.city == city && p.IsValid == true))
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "City");
                }
                else
                {
                    var modelData = new ModelLib.DatabaseModels.City { city = city };
                    await _context.AddAsync(modelData);
                    // SaveChangesAsync returns the number of affected rows and Convert.ToBoolean
                    // maps any nonzero count to true, so one inserted row reports success and zero
                    // reports DataNotAdded.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "City");

                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "City");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> GetDataById(long CityID)
        {
            // FindAsync looks up by primary key without an IsValid filter, so a soft-deleted city
            // is still returned here.
            var answer = await _context.City.FindAsync(CityID);
            if (answer != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(answer);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "City");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> Update(long CityID, string city)
        {
            // The duplicate test excludes the row being edited, so saving a city under its current
            // name passes; only another valid row with that name blocks it.
            if (_context.City.Any(p => p.city == city && p.CityId != CityID && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "City");
            }
            else
            {
                var user = await _context.City.FindAsync(CityID);
                if (user != null)
                {
                    user.city = city;
                    _context.Update(user);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "City");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "City");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "City");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> Delete(long CityID)
        {
            try
            {
                // This existence check ignores IsValid, so deleting an already-deleted city finds
                // it and reports success again instead of not found.
                if (!_context.City.Any(p => p.CityId == CityID)) { ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "City"); }
                else
                {
                    var user = await _context.City.FindAsync(CityID);
                    if (user != null)
                    {
                        // The row stays in the table; listing, paging and duplicate checks hide it
                        // through their IsValid filters.
                        user.IsValid = false;//updating to false or deleting
                        _context.Update(user);
                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "City");
                        }
                        else
                        {
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "City");
                        }
                    }
                    else { ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "City"); }
                }
                return JsonConvert.SerializeObject(ResponseMessage);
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
                if (await _context.City.CountAsync(p => p.IsValid == true) > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(await _context.City.Where(p => p.IsValid == true).OrderBy(p => p.city).ToListAsync());
                }
                else { ResponseMessage.IsSuccess = false; ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "city"); }
            }
            catch (Exception)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Returns one page of valid cities whose name contains the search text,
        /// case-insensitively, plus the count of all matching rows across every page.
        /// </summary>
        public async Task<Tuple<string, int>> GetCityData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                // An empty OrderBy falls back to ModifiedDate; it and OrderDir are passed to the
                // string-based OrderBy extension.
                if (string.IsNullOrWhiteSpace(OrderBy)) { OrderBy = "ModifiedDate"; }
                if (string.IsNullOrWhiteSpace(SearchText)) { SearchText = string.Empty; }
                var TotalCount = 0;
                List<ModelLib.DatabaseModels.City> cityList = new List<ModelLib.DatabaseModels.City>();
                // This flag is false only when SearchText is the literal text "null"; each name is
                // then compared with itself, so every valid row matches. Empty or whitespace input
                // becomes string.Empty, which Contains also matches for every row.
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                TotalCount = await _context.City.Where(p => p.city.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.city.ToLower()) && p.IsValid == true).CountAsync();

                // Pages start at 1: PageNumber 3 with PageSize 10 skips 20 rows and takes rows 21
                // to 30 of the sorted result.
                cityList = await _context.City.Where(p => p.IsValid == true && p.city.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.city.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                return new Tuple<string, int>(cityList.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The match is exact on the stored text and limited to valid rows. A hit puts the first
        /// matching city in Data, while a miss sets only IsSuccess = false and writes no error
        /// message.
        /// </summary>
        public async Task<string> CheckIfCityExists(string city)
        {
            try
            {
                var availability = await _context.City.Where(p => p.city == city && p.IsValid == true).AnyAsync();
                if (availability)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(await _context.City.Where(p => p.city == city && p.IsValid == true).FirstOrDefaultAsync());
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                }

            }
            catch (Exception)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        #endregion
    }
}
