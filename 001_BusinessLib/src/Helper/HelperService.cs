/*
 * Builds search suggestions from tags or registrations, and pages, looks up and soft-deletes
 * ContactUs enquiries through the injected DatabaseContext. The suggestion and enquiry lookups
 * return the shared ResponseMessage object itself. Paging returns a tuple of serialized rows and a
 * total count. Deletion returns the response serialized with the loop-handling extension. Deleting
 * an enquiry only marks it invalid and stamps who changed it and when; the paging query filters
 * such rows out.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DatabaseLib;
using Microsoft.EntityFrameworkCore;
using ModelLib.DatabaseModels;
using ModelLib.DatabaseResponse;
using ModelLib.ResponseModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UtilityLib.ENum;
using UtilityLib.Extensions;
using UtilityLib.StaticMessages;

namespace BusinessLib.Helper
{
    public class HelperService : IHelper
    {
        readonly DatabaseContext _context;
        /// <summary>
        /// This single ResponseModel is reused across calls on the instance, so fields set by an
        /// earlier call remain unless a later call overwrites them.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        public HelperService(DatabaseContext DatabaseContext)//need to use this injected context as it is already configured with connstr etc
        {
            _context = DatabaseContext;
        }

        #region Search Suggestions
        /// <summary>
        /// Matching is a case-insensitive substring test inside the database query. Results are
        /// mapped to SearchSuggestions and stored as JSON in Data, and IsSuccess is true even when
        /// nothing matches.
        /// </summary>
        public async Task<ResponseModel> GetDataBasedOnSearchSuggestions(string SearchWord, int requestType)
        {
            try
            {
                List<SearchSuggestions> finalList = new List<SearchSuggestions>();
                // requestType 1 searches tag names, giving each result an empty image and the
                // TagName enum name as its type label. Any other value searches registrations by
                // Name or UserName, taking the type label from GetRolesName on UserType and the
                // image from ProfilePic.
                if (requestType == 1)
                {
                    var tagsList = await _context.Tags.Where(p => p.TagName.ToLower().Contains(SearchWord.ToLower()))
                                  .Select(p => new SearchSuggestions
                                  {
                                      Id = p.TagId,
                                      TypeId = (int)Constants.SuggestionType.TagName,
                                      Name = p.TagName,
                                      TypeName = Constants.SuggestionType.TagName.ToString(),
                                      Image = string.Empty
                                  }).ToListAsync();
                    finalList.AddRange(tagsList);
                }
                else
                {
                    //for registration
                    var registrationList = await _context.Registrations.Where(p => p.Name.ToLower().Contains(SearchWord.ToLower()) || p.UserName.ToLower().Contains(SearchWord.ToLower()))
                                                .Select(p => new SearchSuggestions
                                                {
                                                    Id = p.RegistrationID,
                                                    TypeId = (int)Constants.SuggestionType.Registration,
                                                    Name = p.Name,
                                                    TypeName = EnumToName.GetRolesName(p.UserType),
                                                    Image = p.ProfilePic
                                                }).ToListAsync();
                    finalList.AddRange(registrationList);
                }
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(finalList);
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage;
        }
        #endregion

        #region Contact Us

        /// <summary>
        /// Uses the same paging pattern as the city list: valid enquiries whose Name contains the
        /// search text are sorted by OrderBy (default ModifiedDate) and OrderDir, pages count from
        /// 1, and the total match count is returned with the page.
        /// </summary>
        public async Task<Tuple<string, int>> GetPaginatedContactUs(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy)) { OrderBy = "ModifiedDate"; }
                if (string.IsNullOrWhiteSpace(SearchText)) { SearchText = string.Empty; }
                var TotalCount = 0;
                List<ContactUs> _lstContactUs = new List<ContactUs>();
                // This flag is false only for the literal text "null"; each Name is then compared
                // with itself, so all valid enquiries match.
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                TotalCount = await _context.ContactUs.Where(p => p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()) && p.IsValid == true).CountAsync();

                // For example, PageNumber 2 with PageSize 25 skips 25 rows and takes the next 25.
                _lstContactUs = await _context.ContactUs.Where(p => p.IsValid == true && p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                return new Tuple<string, int>(_lstContactUs.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<ResponseModel> GetEnquiryDataById(long Id)
        {
            try
            {
                // AsNoTracking loads the enquiry read-only. Unlike the paging query, this lookup
                // returns the row whether or not it is marked invalid.
                var answer = await _context.ContactUs.AsNoTracking().Where(p => p.ContactUsID == Id).FirstOrDefaultAsync();
                if (answer != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = answer.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Conatct");
                }
                return ResponseMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<string> DeleteContact(long Id, long registrationId)
        {
            // The existence check ignores IsValid, so an already-deleted enquiry is found and
            // deleted again with a fresh ModifiedBy and ModifiedDate.
            if (!await _context.ContactUs.AnyAsync(p => p.ContactUsID == Id))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Enquiry");
            }
            else
            {
                var EnquiryData = await _context.ContactUs.FindAsync(Id);
                if (EnquiryData != null)
                {
                    EnquiryData.IsValid = false;
                    EnquiryData.ModifiedBy = registrationId;
                    // The caller's registration id and local server time record who made the soft
                    // delete and when.
                    EnquiryData.ModifiedDate = DateTime.Now;
                    _context.Update(EnquiryData);
                    // A nonzero affected-row count converts to true and reports success; zero
                    // reports DataNotDeleted.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Enquiry");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Enquiry");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Enquiry");
                }
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        #endregion
    }
}
