/*
 * Serves the vendor pages. Each action awaits a user profile or tag service and unwraps its reply,
 * a JSON ResponseModel with a second JSON document in Data. The result goes to a view or to the
 * _SearchVendor partial. DataOrNew does the unwrapping for most calls and returns a fresh empty
 * object when IsSuccess is false. vendorlist unwraps by hand because its fallback UserDetail needs
 * both of its lists created.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BusinessLib.Tags;
using BusinessLib.UserProfileData;
using Microsoft.AspNetCore.Mvc;
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using Newtonsoft.Json;

namespace AspNetCore.Controllers
{
    public class WebBlogsController : Controller
    {
        private readonly IUserProfile _userProfile;
        private readonly ITags _tags;

        public WebBlogsController(IUserProfile userProfile, ITags tags)
        {
            _userProfile = userProfile;
            _tags = tags;
        }

        /// <summary>
        /// The vendors of one user type; id is the type.
        /// </summary>
        public async Task<IActionResult> vendorlist(int id)
        {
            ViewBag.Tags = DataOrNew<List<Tags>>(await _tags.List());
            ViewBag.CategoryId = id;
            var users = JsonConvert.DeserializeObject<ResponseModel>(await _userProfile.ListByUserType(id, string.Empty));
            return View(users.IsSuccess ? JsonConvert.DeserializeObject<UserDetail>(users.Data)
                : new UserDetail { UserProfileList = new List<UserProfile>(), UserTagsMappingList = new List<UserTagMapping>() });
        }

        /// <summary>
        /// The results pane that the vendor list's search script asks for.
        /// </summary>
        public async Task<IActionResult> SearchVendorByName(string SearchVendorByNumber, int TypeId, string Tags, string Price, int rating)
        {
            ViewBag.MappingTags = DataOrNew<List<UserTagMapping>>(await _userProfile.UserTagMappingList());
            // Model binding fills parameters by name, so the request must send the search text as
            // SearchVendorByNumber; that value is what SearchUserByName receives as the name to
            // match, followed by the type, tags, price and rating filters.
            return PartialView("_SearchVendor", DataOrNew<List<UserProfile>>(await _userProfile.SearchUserByName(SearchVendorByNumber, TypeId, Tags, Price, rating)));
        }

        public async Task<IActionResult> UserDetail(long id)
        {
            return View(DataOrNew<List<UserProfile>>(await _userProfile.UserDetail(id)));
        }

        /// <summary>
        /// For example, a failed reply with T as List&lt;Tags&gt; returns an empty list; the new()
        /// constraint is what allows that fallback.
        /// </summary>
        private static T DataOrNew<T>(string reply) where T : new()
        {
            var response = JsonConvert.DeserializeObject<ResponseModel>(reply);
            return response.IsSuccess ? JsonConvert.DeserializeObject<T>(response.Data) : new T();
        }
    }
}
