/*
 * Serves image uploads and the search and home-page data around them, reading and writing through
 * one database context and returning JSON strings or a (JSON, total count) tuple. The paginated
 * readers filter, count and then page, so the count covers every match and not just the returned
 * page. The add and delete methods change data: adding inserts the image, then its tag mappings,
 * inside one transaction, and deleting only marks the row invalid. Every method except the
 * paginated readers writes its outcome into the same ResponseModel field and returns it
 * serialized, so that instance is shared by all calls made on one service object.
 */
using DatabaseLib;
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using System;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using ModelLib.UtilityModel;
using Newtonsoft.Json;
using System.Linq;
using Microsoft.EntityFrameworkCore.Storage;
using ModelLib.DatabaseResponse;
using UtilityLib.Extensions;
using UtilityLib.StaticMessages;

namespace BusinessLib.Images
{
    using Tags = ModelLib.DatabaseModels.Tags;

    public class ImageServices : IImages
    {
        private readonly DatabaseContext _context;
        private WebLinkConfiguration Weblinks { get; }
        private Configration Configration { get; }
        /// <summary>
        /// One response object shared by the instance; each method sets IsSuccess and either Data,
        /// SuccessMessage or ErrorMessage before serializing it.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new();

        /// <summary>
        /// Options are unwrapped once here, so later changes to the bound configuration are not
        /// seen by this instance.
        /// </summary>
        public ImageServices(DatabaseContext DatabaseContext, IOptions<WebLinkConfiguration> Weblinks, IOptions<Configration> Configration)
        {
            _context = DatabaseContext;
            this.Weblinks = Weblinks.Value;
            this.Configration = Configration.Value;
        }
        
        /// <summary>
        /// Long filters use zero to mean "no filter". The camera filter runs in the database, but
        /// the category, user, tag, search and paging steps run in memory on the loaded list.
        /// </summary>
        public async Task<Tuple<string,int>> GetPaginated(long CameraModelId, long Category, long Tags, long User, string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy))
                    OrderBy = "ModifiedDate";
                if (string.IsNullOrWhiteSpace(SearchText))
                    SearchText = string.Empty;            
                int Count = 0;
                List<ImageUploads> imageImageUploads = new();
                // Every valid upload, or every valid upload for one camera model, is loaded before
                // any other filter is applied, so memory use grows with the table.
                if (CameraModelId == 0)
                    imageImageUploads =await _context.ImageUploads.Include(p => p.CreatedUser).Where(p => p.IsValid == true).ToListAsync();
                else
                    imageImageUploads = await _context.ImageUploads.Include(p => p.CreatedUser).Where(p => p.IsValid == true && p.CameraModelId == CameraModelId).ToListAsync();
                if (Category !=0)
                    imageImageUploads = imageImageUploads.Where(p => p.CategoryId == Category).ToList();
                if (User != 0)
                    imageImageUploads = imageImageUploads.Where(p => p.CreatedBy == User).ToList();
                if (Tags != 0)
                {
                    // The tag filter reads ImageTagMappings for the ids of images that carry the
                    // tag, then keeps only loaded uploads whose ImageId is in that list.
                    List<Guid> ImageList = _context.ImageTagMappings.Where(p => p.TagId == Tags).Select(p => p.ImageId).ToList();
                    imageImageUploads = imageImageUploads.Where(p => ImageList.Contains(p.ImageId)).ToList();
                }
                // The flag is false only when SearchText is the literal string "null". Then each
                // description is tested against itself, which matches every row, so that value
                // acts as "no search".
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // The count uses the same predicate as the page query below, so it is the total
                // across all pages.
                Count = imageImageUploads.Where(p => p.IsValid && p.Description.ToLower().Contains(
                                                    hasSearchText ? SearchText.ToLower() : p.Description.ToLower())).Count();
                // Page numbers start at 1: page 3 with size 10 skips 20 rows and takes 10. OrderBy
                // takes the column name and direction as strings, with ModifiedDate as the default
                // column.
                imageImageUploads = imageImageUploads.Where(p => p.IsValid && p.Description.ToLower().Contains(
                    hasSearchText ? SearchText.ToLower() : p.Description.ToLower())).AsQueryable()
                    .OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToList();
                return new Tuple<string,int>(imageImageUploads.SerializeObjectWithLoopHandling(), Count);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Unlike GetPaginated, the filtering, counting and paging here are built into database
        /// queries, and only one page of rows is loaded.
        /// </summary>
        public async Task<Tuple<string, int>> GetPaginatedByUser( long User, string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy))
                    OrderBy = "ModifiedDate";
                if (string.IsNullOrWhiteSpace(SearchText))
                    SearchText = string.Empty;
                var TotalCount = 0;
                List<ImageUploads> imageImageUploads = new();
                // Same rule as in GetPaginated: only the literal "null" turns the search off, and
                // an empty string matches every description.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // A positive User limits results to that creator's images. Zero or a negative
                // value returns images from all creators whose user record has a non-empty
                // UserName.
                if (User>0)
                {
                    
                    // The count and page queries must keep the same predicate, or the returned
                    // total will not match the pages.
                    TotalCount = await _context.ImageUploads.Include(p=>p.CreatedUser).Where(p =>
                        p.Description.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Description.ToLower())
                        && p.IsValid == true && p.CreatedBy == User).CountAsync();
                    imageImageUploads = await _context.ImageUploads.Include(p => p.CreatedUser).Where(p => p.IsValid == true
                     && p.CreatedBy == User && p.Description.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Description.ToLower()))
                         .AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                }
                else
                {
                    TotalCount = await _context.ImageUploads.Include(p => p.CreatedUser).Where(p =>
                        p.Description.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Description.ToLower())
                            && !string.IsNullOrEmpty(p.CreatedUser.UserName) && p.IsValid == true
                          ).CountAsync();
                    imageImageUploads = await _context.ImageUploads.Include(p => p.CreatedUser).Where(p => p.IsValid == true &&
                        !string.IsNullOrEmpty(p.CreatedUser.UserName)
                         && p.Description.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Description.ToLower()))
                         .AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                }
                return new Tuple<string, int>(imageImageUploads.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts the image, then one mapping row per tag id, all in one transaction, so a failure
        /// in either step leaves neither. TagIds is a comma-separated list of integers.
        /// </summary>
        public async Task<string> ImagesAdd(ImageUploads imageUploads,long RegistrationId,string TagIds)
        {

            // If the method leaves without calling Commit, disposing the transaction at the end of
            // the using scope rolls it back.
            using var Transactions = _context.Database.BeginTransaction();
            try
            {
                List<ImageUploads> ImageData =_context.ImageUploads.Where(p => p.CreatedBy == RegistrationId && p.IsValid == true).ToList();
                // A user who already has 25 or more valid images is refused, and nothing is
                // written.
                if (ImageData.Count()>=25 && ImageData != null && ImageData.Count()!=0)
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Image");
                }
                else
                {
                    // The caller's id is stamped as both creator and modifier, overwriting
                    // whatever the incoming model carried.
                    imageUploads.CreatedBy = RegistrationId;
                    imageUploads.ModifiedBy = RegistrationId;
                    _context.Add(imageUploads);
                    // SaveChangesAsync returns the number of rows written, and Convert.ToBoolean
                    // treats any non-zero count as success.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        // RemoveEmptyEntries drops blanks, so "3,,7" gives [3, 7]. A non-numeric
                        // entry makes int.Parse throw, and the catch block rolls everything back.
                        int[] Ids = Array.ConvertAll(TagIds.Split(",", StringSplitOptions.RemoveEmptyEntries), int.Parse);
                        
                        List<ImageTagMappings> imageTagMappings = new();
                        foreach (var item in Ids)
                        {
                            // ImageId is read after the first save, so each mapping carries the
                            // key the image has once it is saved.
                            imageTagMappings.Add(new ImageTagMappings { TagId = item, ImageId = imageUploads.ImageId });
                        }
                        _context.AddRange(imageTagMappings);
                        // With no tags there is nothing to save, and a second SaveChangesAsync
                        // would return 0 and be read as failure. The length check short-circuits
                        // that case to success.
                        if (Ids.Length == 0 || Convert.ToBoolean(await _context.SaveChangesAsync()))
                        {
                            Transactions.Commit();
                            ResponseMessage.IsSuccess = true;
                            // On success, Data holds the saved image itself, serialized with plain
                            // JsonConvert.
                            ResponseMessage.Data = JsonConvert.SerializeObject(imageUploads);
                            ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Image");
                        }
                        else
                        {
                            Transactions.Rollback();
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Image");
                        }
                    }
                    else
                    {
                        Transactions.Rollback();
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Image");
                    }
                }
                string SerializedResult = JsonConvert.SerializeObject(ResponseMessage);
                return SerializedResult;
            }
            catch (Exception ex)
            {
                Transactions.Rollback();
                ResponseMessage.IsSuccess = false;
                // Falls back to the inner exception's message only when the outer message is null.
                ResponseMessage.ErrorMessage = ex.Message ?? ex.InnerException.Message;
                return JsonConvert.SerializeObject(ResponseMessage);
            }
        }
        
        /// <summary>
        /// Checks whether any valid image exists before loading, so an empty table gives IsSuccess
        /// false with a not-found message instead of an empty list. This costs two database
        /// queries.
        /// </summary>
        public async Task<string> ImagesList()
        {
            try
            {
                if (await _context.ImageUploads.AnyAsync(p => p.IsValid == true))
                {
                    var data = await _context.ImageUploads.Include(p => p.CreatedUser).Where(p => p.IsValid == true).ToListAsync();
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = data.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Images");
                }
                string SerializedResult = JsonConvert.SerializeObject(ResponseMessage);
                return SerializedResult;
            }
            catch (Exception)
            {

                throw;
            }

        }
        /// <summary>
        /// Same two-step pattern as ImagesList, limited to images created by userId.
        /// </summary>
        public async Task<string> ImagesListById(long userId)
        {
            try
            {
                if (await _context.ImageUploads.AnyAsync(p => p.IsValid == true && p.CreatedBy == userId))
                {
                    var data = await _context.ImageUploads.Include(p => p.CreatedUser).Where(p => p.IsValid == true && p.CreatedBy == userId).ToListAsync();
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = data.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Images");
                }
                string SerializedResult = JsonConvert.SerializeObject(ResponseMessage);
                return SerializedResult;
            }
            catch (Exception)
            {

                throw;
            }

        }
        /// <summary>
        /// Finds categories and tags whose names contain Text, then collects valid images in any
        /// matching category plus valid images mapped to any matching tag. It returns all three
        /// lists together.
        /// </summary>
        public async Task<string> WebSearch(string Text)
        {
            try
            {
                SearchPageBinding Search = new();
                List<ImageUploads> ImageUploads = new();
                List<Category> Category = await _context.Categories.Where(p => p.CategoryName.Contains(Text)).ToListAsync();
                List<Tags> Tags = await _context.Tags.Where(p => p.TagName.Contains(Text)).ToListAsync();
                // The category id list built in memory is passed into the image query as a
                // membership test.
                ImageUploads.AddRange(await _context.ImageUploads.Include(p => p.CreatedUser).Where(p => p.IsValid == true && Category.Select(c=>c.CategoryId).Contains(p.CategoryId)).ToListAsync());
                // Tag matches go through the mapping table: the query turns tag ids into image
                // ids, and the next query turns those image ids into images.
                List<Guid> ImageMappingData = await _context.ImageTagMappings.Where(p => Tags.Select(t => t.TagId).Contains(p.TagId)).Select(p=>p.ImageId).ToListAsync();
                ImageUploads.AddRange(await _context.ImageUploads.Include(p => p.CreatedUser).Where(p => p.IsValid == true && ImageMappingData.Contains(p.ImageId)).ToListAsync());
                // Distinct removes repeated entries, such as an image found through both a
                // category and a tag, when they compare equal.
                Search.ImageUploads = ImageUploads.Distinct().ToList();
                Search.Category = Category;
                Search.Tags = Tags;
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = Search.SerializeObjectWithLoopHandling();
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {

                throw;
            }
        }
         /// <summary>
         /// Compares names in lower case on both sides, so the match ignores case. Only valid tags
         /// and users are returned, and no images are included.
         /// </summary>
         public async Task<string> CompleteSearch(string SearchText)
        {
            SearchPageBinding data = new SearchPageBinding();
            data.Tags = await _context.Tags.Where(p => p.TagName.ToLower().Contains(SearchText.ToLower()) && p.IsValid == true).ToListAsync();
            data.Users =await _context.Registrations.Where(p => p.UserName.ToLower().Contains(SearchText.ToLower()) && p.IsValid == true).ToListAsync();
            ResponseMessage.IsSuccess = true;
            ResponseMessage.Data = data.SerializeObjectWithLoopHandling();
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Loads every valid image, category, tag and blog with no paging, so the response grows
        /// with all four tables.
        /// </summary>
        public async Task<string> HomePageData()
        {
            try
            {
                SearchPageBinding data = new SearchPageBinding();
                data.ImageUploads =await _context.ImageUploads.Include(p=>p.CreatedUser).Where(p => p.IsValid == true).ToListAsync();
                data.Category =await _context.Categories.Where(p => p.IsValid == true).ToListAsync();
                data.Tags =await _context.Tags.Where(p => p.IsValid == true).ToListAsync();
                data.Blogs =await _context.Blogs.Where(p => p.IsValid == true).ToListAsync();
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = data.SerializeObjectWithLoopHandling();
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {

                throw;
            }
        }
        
        /// <summary>
        /// Soft delete: the row stays in the table with IsValid set to false, so the valid-only
        /// queries elsewhere stop returning it. Only the image's creator can delete it.
        /// </summary>
        public async Task<string> DeleteImage(Guid Id,long registrationId)
        {
            // This ownership check does not test IsValid, so an image that is already deleted
            // passes it and is marked again.
            if (!await _context.ImageUploads.AnyAsync(p => p.ImageId == Id && p.CreatedBy == registrationId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Image");
            }
            else
            {
                ImageUploads Model = await _context.ImageUploads.FindAsync(Id);
                if (Model != null)
                {
                    Model.IsValid = false;
                    Model.ModifiedBy = registrationId;
                    // DateTime.Now stores the server's local time, not UTC.
                    Model.ModifiedDate = DateTime.Now;
                    _context.Update(Model);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Image");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Image");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Image");
                }
            }
            // Unlike the other methods, this one returns the response through the loop-handling
            // serializer instead of JsonConvert.
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

    }
}
