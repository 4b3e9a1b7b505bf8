/*
 * A service that adds, reads, renames, soft-deletes, lists and pages State rows through the
 * injected DatabaseContext, reporting each outcome as JSON. Most methods write IsSuccess plus a
 * message or Data into the one ResponseModel field and return it serialized with JsonConvert.
 * Properties a call does not set keep whatever an earlier call on the same instance left there.
 * The paging method returns its serialized page and total count as a tuple instead of using that
 * field. Deletion only clears IsValid, and only rows with IsValid true count as existing for the
 * Add, Update, List, paging and lookup methods.
 */
using DatabaseLib;
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UtilityLib;
using StaticMessages = UtilityLib.StaticMessages;
using UtilityLib.Extensions;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace BusinessLib.State
{
    public class StateService : Istate
    {
        private readonly DatabaseContext _context;
        /// <summary>
        /// One response object is reused by every method of this instance; each call overwrites
        /// IsSuccess and only the message or Data property it needs.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();

        public StateService(DatabaseContext DatabaseContext)
        {
            _context = DatabaseContext;
        }
        public async Task<string> Add(String state)
        {
            try
            {
                // Names are compared only against rows with IsValid true, so a name whose row was
                // soft-deleted can be added again as a new row.
                var check = _context.State.Any(p => p.state == state && p.IsValid == true);
                if (check)
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", "state");
                }
                else
                {
                    var stateData = new ModelLib.DatabaseModels.State { state = state, };
                    await _context.AddAsync(stateData);
                    var saveResult = await _context.SaveChangesAsync();
                    // SaveChangesAsync returns the number of rows written, so any non-zero count
                    // becomes true and zero becomes false.
                    if (Convert.ToBoolean(saveResult))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataAdded.Replace("@Type", "state");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotAdded.Replace("@Type", "state");
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        public async Task<string> GetDataById(long stateId)
        {
            // FindAsync looks up by primary key alone and does not check IsValid, so a
            // soft-deleted row is still returned here.
            var state = await _context.State.FindAsync(stateId);
            if (state != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(state);

            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "state");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> Update(long stateId, String state)
        {
            // Excluding the row's own id lets a state be saved under its current name without
            // tripping the duplicate check.
            var check = _context.State.Any(p => p.state == state && p.stateId != stateId && p.IsValid == true);
            if (check)
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", "state");
            }
            else
            {
                var stateData = await _context.State.FindAsync(stateId);
                if (stateData != null)
                {
                    stateData.state = state;
                    _context.Update(stateData);
                    var SaveResult = await _context.SaveChangesAsync();
                    if (Convert.ToBoolean(SaveResult))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataUpdated.Replace("@Type", "state");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotUpdated.Replace("@Type", "state");
                    }

                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "state");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> Delete(long stateId)
        {
            try
            {
                // This existence check ignores IsValid, so a row that is already soft-deleted
                // still passes and is marked invalid again.
                var check = _context.State.Any(p => p.stateId == stateId);
                if (!check)
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "state");
                }
                else
                {
                    var state = await _context.State.FindAsync(stateId);
                    if (state != null)
                    {
                        // The row is kept in the table with IsValid false; every other query here
                        // filters on IsValid, so it stops appearing.
                        state.IsValid = false;
                        _context.Update(state);
                        var result = _context.SaveChanges();
                        if (Convert.ToBoolean(result))
                        {
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = StaticMessages.Messages.DataDeleted.Replace("@Type", "state");
                        }
                        else
                        {
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotDeleted.Replace("@Type", "state");
                        }
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "state");
                    }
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
                // With zero valid rows the call reports NoDataFound with IsSuccess false rather
                // than returning an empty list as Data.
                if (await _context.State.CountAsync(p => p.IsValid == true) > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    // Data holds the list already serialized to a JSON string, which is then
                    // serialized again inside the response.
                    ResponseMessage.Data = JsonConvert.SerializeObject(await _context.State.Where(p => p.IsValid == true).OrderBy(p => p.state).ToListAsync());
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.NoDataFound.Replace("@Type", "State");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<Tuple<string, int>> GetstateData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {

            try
            {
                // An empty or whitespace sort column falls back to ModifiedDate, and the sort
                // direction defaults to desc.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var TotalCount = 0;
                var stateData = new List<ModelLib.DatabaseModels.State>();
                // After the line above, empty text makes this true and the filter becomes Contains
                // of an empty string, which matches every row. The literal text "null" makes it
                // false, so each state is compared with itself and again every row matches.
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";

                // The total is counted with the same filter as the page but without Skip and Take,
                // so callers get the full match count for their pager.
                TotalCount = await _context.State.Where(p => p.state.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.state.ToLower()) && p.IsValid == true).CountAsync();

                // Pages are numbered from 1: with PageNumber 3 and PageSize 10, Skip is 20 and
                // Take is 10, giving rows 21 to 30 of the sorted matches. The sort column and
                // direction arrive as strings and are passed to the string-based OrderBy from the
                // extensions namespace.
                stateData = await _context.State.Where(p => p.IsValid == true && p.state.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.state.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir)
                              .Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                // The page is serialized by the loop-handling serializer from the extensions
                // namespace, not through the shared response object.
                return Tuple.Create(stateData.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public async Task<string> CheckIfstateExists(String state)
        {
            try
            {
                // The query is started here and awaited in the condition on the next line; the
                // match is exact and case-sensitive as far as the database collation allows.
                var check = _context.State.Where(p => p.state == state && p.IsValid == true).AnyAsync();
                if (await check)
                {
                    ResponseMessage.IsSuccess = true;
                    // A second query fetches the first valid row with that name, so Data carries
                    // the matching entity as JSON.
                    ResponseMessage.Data = JsonConvert.SerializeObject(await _context.State.Where(p => p.state == state && p.IsValid == true).FirstOrDefaultAsync());

                }
                else
                {
                    // No error message is set on a miss, so the response only carries IsSuccess
                    // false alongside any message left from an earlier call.
                    ResponseMessage.IsSuccess = false;
                }

            }
            catch (Exception)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
    }
}
