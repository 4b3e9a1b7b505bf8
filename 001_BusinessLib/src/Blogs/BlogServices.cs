/*
 * Provides blog operations over the Blogs set of DatabaseContext: lookup by URL, paged search,
 * listing, add, update, soft delete and activation toggling. It also stores visitor enquiries and
 * then sends notification emails through IEmailService. The methods fill one shared ResponseModel
 * instance, and all but GetDataById return it serialized to a JSON string, so Data is itself a
 * JSON string nested inside that response. A blog row carries two flags: IsValid false marks a
 * soft-deleted row, and IsActive controls public visibility, so the front-end queries require both
 * to be true. The caller's registrationId is written into the audit fields.
 */
using DatabaseLib;
using System;
using UtilityLib.Email;
using ModelLib.ResponseModel;
using System.Linq.Expressions;
using System.Collections.Generic;
using Microsoft.Extensions.Options;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.Linq;
using UtilityLib.Extensions;
using ModelLib.DatabaseModels;
using UtilityLib.StaticMessages;
using ModelLib.DatabaseResponse;
using ModelLib.UtilityModel;
using ModelLib.EmailModel;
using Newtonsoft.Json;

namespace BusinessLib.Blogs
{
    /// <summary>
    /// Class BlogServices.Implements the <see cref="UtilityLib.Email.IEmailService" Is used To Send email. />
    /// Implements the <see cref="BusinessLib.Blogs.IBlog" />
    /// </summary>
    /// <seealso cref="BusinessLib.Blogs.IBlog" />
    public class BlogServices : IBlog
    {
        #region Constructor
        /// <summary>
        /// The context
        /// </summary>
        private readonly DatabaseContext _context;

        /// <summary>
        /// The email service.
        /// </summary>
        private readonly IEmailService _EmailService;
        
        /// <summary>
        /// The smtp options.
        /// </summary>
        private readonly SmtpOptions _SmtpOptions;

        /// <summary>
        /// The weblinks
        /// </summary>
        private WebLinkConfiguration Weblinks { get; }

        /// <summary>
        /// The Configration
        /// </summary>
        private Configration Configration { get; }
        /// <summary>
        /// The response message
        /// </summary>
        private readonly ResponseModel ResponseMessage = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="BlogServices" /> class.
        /// </summary>
        /// <param name="DatabaseContext">The database context.</param>
        /// <param name="Weblinks">The weblinks.</param>
        /// <param name="EmailService">The email service.</param>
        /// <param name="smtpOptions">Smtp Options.</param>
        /// <param name="Configration">The Configration</param>
        public BlogServices(DatabaseContext DatabaseContext, IOptions<WebLinkConfiguration> Weblinks, IEmailService EmailService, IOptions<SmtpOptions> smtpOptions, IOptions<Configration> Configration)
        {
            // The IOptions wrappers are unwrapped once here, so settings are read as they stood
            // when this service was constructed. ResponseMessage is a single object per
            // BlogServices instance and is reused by every method. Fields set by an earlier call
            // on the same instance, such as Data, SuccessMessage, IsRedirect or Url, stay in place
            // unless a later call overwrites them.
            _context = DatabaseContext;
            this.Weblinks = Weblinks.Value;
            this.Configration = Configration.Value;
            _EmailService = EmailService;
            _SmtpOptions = smtpOptions.Value;
        }
        #endregion Constructor

        public async Task<string> CheckIfExists(string Url)
        {
            try
            {
                // The same filter runs twice: AnyAsync decides the branch, and a second query
                // fetches the row. If the row changes between the two queries, FirstOrDefaultAsync
                // can return null, and null is then serialized as Data.
                if (await _context.Blogs.Where(p => p.BlogUrl == Url && p.IsActive == true && p.IsValid == true).AnyAsync())
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = (await _context.Blogs.Where(p => p.BlogUrl == Url && p.IsActive == true && p.IsValid == true).FirstOrDefaultAsync()).SerializeObjectWithLoopHandling();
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
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        /// <summary>
        /// Returns one page of valid blogs, serialized as JSON, together with the total number of
        /// rows that match the filter. Inactive blogs are included because only IsValid is checked.
        /// PageNumber is 1-based: PageNumber 3 with PageSize 10 skips 20 rows and takes rows 21 to
        /// 30.
        /// </summary>
        public async Task<Tuple<string, int>> GetPaginated(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            bool hasSearchText;
            try
            {
                // An empty or whitespace OrderBy falls back to ModifiedDate. OrderDir defaults to
                // "desc", so by default the most recently modified blogs come first.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                int TotalCount = 0;

                // The literal text "null", which a client may send for a missing value, is treated
                // the same as no search text.
                hasSearchText = !string.IsNullOrWhiteSpace(SearchText) && SearchText != "null";

                // Without search text, each title is compared with itself, which matches every row
                // that has a title, so only the IsValid filter narrows the result. With search
                // text, the match is case-insensitive and finds the text anywhere in the title.
                // The count uses the same predicate as the page query below, so TotalCount agrees
                // with the paging.
                TotalCount = await _context.Blogs.Where(p => p.BlogTitle.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.BlogTitle.ToLower())
                                                                                    && p.IsValid == true)
                                                                                    .CountAsync();

                // The string-based OrderBy comes from the UtilityLib.Extensions namespace imported
                // above. Sorting is applied before Skip and Take, so each page is cut from the
                // sorted sequence.
                return Tuple.Create((await _context.Blogs.Where(p => p.IsValid == true &&
                                                                    (p.BlogTitle.ToLower().Contains(
                                                                          hasSearchText ? SearchText.ToLower() :
                                                                          p.BlogTitle.ToLower())))
                                                                    .AsQueryable().OrderBy(OrderBy, OrderDir)
                                                                    .Skip((PageNumber - 1) * PageSize)
                                                                    .Take(PageSize).ToListAsync())
                                                                    .SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <param name="registrationId"></param>
        /// <returns>System.String.</returns>
        public async Task<string> Delete(long Id, long registrationId)
        {

            // The existence check and FindAsync are two separate database calls. The null check
            // after FindAsync covers a row that disappears between them.
            if (!await _context.Blogs.AnyAsync(p => p.BlogID == Id))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Blog");
            }
            else
            {
                var Query = await _context.Blogs.FindAsync(Id);
                if (Query != null)
                {
                    Query.IsValid = false;
                    Query.ModifiedBy = registrationId;
                    Query.ModifiedDate = DateTime.Now;
                    _context.Update(Query);
                    // SaveChangesAsync returns the number of rows written. Convert.ToBoolean
                    // treats any nonzero count as success, so 1 gives true and 0 gives false.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Blog");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Blog");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Blog");
                }
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// Inactives the specified identifier.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <param name="IsSelected"></param>
        /// <param name="registrationId"></param>
        /// <returns>System.String.</returns>
        public async Task<string> ActiveInactiveData(long Id, bool IsSelected, long registrationId)
        {

            if (!await _context.Blogs.AnyAsync(p => p.BlogID == Id))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Blog");
            }
            else
            {
                var Query = await _context.Blogs.FindAsync(Id);
                if (Query != null)
                {
                    Query.IsActive = IsSelected;
                    Query.ModifiedBy = registrationId;
                    Query.ModifiedDate = DateTime.Now;
                    _context.Update(Query);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = IsSelected ? Messages.DataActive.Replace("@Type", "Blog") : Messages.DataNotActive.Replace("@Type", "Blog");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        // When no row is written, this method reports the DataNotFound template,
                        // not a "not updated" message.
                        ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Blog");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Blog");
                }
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        /// <summary>
        /// Adds the specified add.
        /// </summary>
        /// <param name="Add">The add.</param>
        /// <param name="registrationId"></param>
        /// <returns>System.String.</returns>
        public async Task<string> Add(ModelLib.DatabaseModels.Blogs Add, long registrationId)
        {
            try
            {
                // A new blog is rejected when its URL equals the URL of an active, valid blog.
                if (!await _context.Blogs.Where(p => p.BlogUrl == Add.BlogUrl && p.IsActive == true && p.IsValid == true).AnyAsync())
                {
                    Add.CreatedBy = registrationId;
                    Add.CreatedDate = DateTime.Now;
                    await _context.AddAsync(Add);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.IsRedirect = true;
                        // BlogID is read only after SaveChangesAsync, because EF Core fills in a
                        // database-generated key during the save. For example, a new key of 42
                        // gives the URL "/admin/updateblogs/42".
                        ResponseMessage.Url = "/admin/updateblogs/" + Add.BlogID.ToString();
                        ResponseMessage.Data = Add.SerializeObjectWithLoopHandling();
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Blog");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Blog");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Blog");
                }
            }
            catch (Exception ex)
            {
                ResponseMessage.IsSuccess = false;
                // Any exception, including a database failure during AddAsync or SaveChangesAsync,
                // ends up here as IsSuccess false with the exception text as ErrorMessage.
                ResponseMessage.ErrorMessage = ex.Message != null ? ex.Message : ex.InnerException.Message;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// Gets the data by identifier.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <returns>ResponseModel.</returns>
        public async Task<ResponseModel> GetDataById(long Id)
        {
            try
            {
                var Query = await _context.Blogs.AsNoTracking().Where(p => p.BlogID == Id).FirstOrDefaultAsync();
                if (Query != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = Query.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
                }
                return ResponseMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists this instance.
        /// </summary>
        /// <returns>System.String.</returns>
        public async Task<string> List()
        {
            try
            {
                // Count() runs synchronously against the database before the asynchronous fetch,
                // so a non-empty result costs two queries.
                if (_context.Blogs.Where(p => p.IsValid == true).Count() > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = (await _context.Blogs.Where(p => p.IsValid == true).AsNoTracking().ToListAsync()).SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Blogs");
                }

            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        /// <summary>
        /// Frontends the list.
        /// </summary>
        /// <returns>System.String.</returns>
        public async Task<string> FrontEndList()
        {
            try
            {
                if (_context.Blogs.Where(p => p.IsValid == true && p.IsActive == true).Count() > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = (await _context.Blogs.Include(p => p.Category)
                                                                .Include(p => p.CreatedUser)
                                                                .Where(p => p.IsValid == true && p.IsActive == true)
                                                                .AsNoTracking().ToListAsync()).SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Blogs");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        /// <summary>
        /// Updates the specified update.
        /// </summary>
        /// <param name="update">The update.</param>
        /// <param name="registrationId"></param>
        /// <returns>System.String.</returns>
        public async Task<string> Update(ModelLib.DatabaseModels.Blogs update, long registrationId)
        {
            if (await _context.Blogs.AnyAsync(p => p.BlogID != update.BlogID && p.BlogTitle.ToLower().Equals(update.BlogTitle.ToLower())))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Blog");
            }
            else if (await _context.Blogs.AnyAsync(p => p.BlogID != update.BlogID && p.BlogUrl.ToLower().Equals(update.BlogUrl.ToLower())))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Blog Url");
            }
            else
            {
                // Update attaches the passed entity and marks all of its properties as modified.
                // Fields not supplied by the caller, such as CreatedBy or CreatedDate, are
                // therefore written with whatever values the object holds.
                update.ModifiedBy = registrationId;
                update.ModifiedDate = DateTime.Now;
                _context.Update(update);
                if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Blog");
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Blog");
                }
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        /// <summary>
        /// Gets the blog detail by URL.
        /// </summary>
        /// <param name="Url">The URL.</param>
        /// <returns>System.String.</returns>
        public async Task<string> BlogDetailByUrl(string Url)
        {
            try
            {
                var BlogDetail = new BlogDetail();
                BlogDetail.Blog = await _context.Blogs.Include(p => p.Category)
                                                    .Include(p => p.CreatedUser)
                                                    .Where(p => p.BlogUrl == Url && p.IsActive == true && p.IsValid == true)
                                                    .FirstOrDefaultAsync();
                if (BlogDetail.Blog == null)
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Blog");
                    return ResponseMessage.SerializeObjectWithLoopHandling();
                }
                // Related blogs share the current blog's CategoryID and exclude the current URL.
                // They are sorted newest first by CreatedDate and capped at 6. A category with 10
                // other active posts therefore yields only the 6 most recent.
                BlogDetail.RecentBlogs = await _context.Blogs.Include(p => p.Category)
                                                    .Include(p => p.CreatedUser)
                                                    .Where(p => p.CategoryID == BlogDetail.Blog.CategoryID && p.BlogUrl != Url && p.IsActive == true && p.IsValid == true)
                                                    .OrderByDescending(p => p.CreatedDate).Take(6).ToListAsync();

                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = BlogDetail.SerializeObjectWithLoopHandling();
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        /// <summary>
        /// Addenqueries the specified add.
        /// </summary>
        /// <param name="FullName">The full name.</param>
        /// <param name="Email">The email.</param>
        /// <param name="Mobile">The mobile.</param>
        /// <param name="Message">The message.</param>
        /// <param name="RegistrationID">The registration identifier.</param>
        /// <param name="EmailId">The email identifier.</param>
        /// <returns>System.String.</returns>
        public async Task<string> Addenquery(string FullName, string Email, string Mobile, string Message, long RegistrationID, string EmailId)
        {
            try
            {
                // This Registration object is never added to the context. It only carries EmailId,
                // which becomes VendorEmail in the email model.
                Registration reg = new()
                {
                    Email = EmailId,
                };
                Enquriy enquriy = new()
                {
                    fullName = FullName,
                    Mobile = Mobile,
                    Email = Email,
                    Message = Message,
                };
                await _context.AddAsync(enquriy);
                if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "enquriy");
                    // The model is built from the saved enquiry. The admin address comes from
                    // SmtpOptions.AdminEmail, and the vendor address comes from the EmailId
                    // argument.
                    var enqueryEmailSendModel = new ContactUsEmailSendModel
                    {
                        Email = enquriy.Email,
                        Name = enquriy.fullName,
                        PhoneNumber = enquriy.Mobile,
                        Messages = enquriy.Message,
                        AdminEmail = _SmtpOptions.AdminEmail,
                        VendorEmail = reg.Email
                    };
                    await _EmailService.SendContactUsQueryEmailAsync(enqueryEmailSendModel);
                    await _EmailService.SendAdminContactUsQueryEmailAsync(enqueryEmailSendModel);
                    await _EmailService.SendVendorContactUsQueryEmailAsync(enqueryEmailSendModel);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Enquiery");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Serializes with plain JsonConvert instead of the loop-handling extension.
            // ResponseModel holds Data as a string, so no entity graph is walked here.
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Addofferenquries the specified full name.
        /// </summary>
        /// <param name="FullName">The full name.</param>
        /// <param name="Email">The email.</param>
        /// <param name="Mobile">The mobile.</param>
        /// <param name="Message">The message.</param>
        /// <returns>System.String.</returns>
        public async Task<string> Addofferenquery(string FullName, string Email, string Mobile, string Message)
        {
            try
            {
                
                Enquriy enquriy = new()
                {
                    fullName = FullName,
                    Mobile = Mobile,
                    Email = Email,
                    Message = Message,
                };
                await _context.AddAsync(enquriy);
                if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "enquriy");
                    // VendorEmail is left unset here, which matches the absence of a vendor email
                    // below.
                    var enqueryEmailSendModel = new ContactUsEmailSendModel
                    {
                        Email = enquriy.Email,
                        Name = enquriy.fullName,
                        PhoneNumber = enquriy.Mobile,
                        Messages = enquriy.Message,
                        AdminEmail = _SmtpOptions.AdminEmail
                    };
                    await _EmailService.SendContactUsQueryEmailAsync(enqueryEmailSendModel);
                    await _EmailService.SendAdminContactUsQueryEmailAsync(enqueryEmailSendModel);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Enquiery");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Getvendordata by identifier.
        /// </summary>
        /// <param name="RegistrationID">The registration identifier.</param>
        /// <returns>System.String.</returns>
        public async Task<string> GetvendordataById(long RegistrationID)
        {
            var Query = await _context.Registrations.AsNoTracking().Where(p => p.RegistrationID == RegistrationID).FirstOrDefaultAsync();
            if (Query != null)
            {
                ResponseMessage.IsSuccess = true;
                // ReferenceLoopHandling.Ignore skips any reference that would lead back into an
                // object already being serialized, so navigation properties that point back at the
                // registration do not throw a self-referencing loop error.
                ResponseMessage.Data = JsonConvert.SerializeObject(Query, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Data");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
    }
}
