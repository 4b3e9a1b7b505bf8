/*
 * Builds the search page from one search text: the image service and the user search each answer
 * with a JSON ResponseModel whose Data holds a second JSON document, and the images from the first
 * are merged with the users from the second into one SearchPageBinding for the view.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BusinessLib.Images;
using Microsoft.AspNetCore.Mvc;
using ModelLib.DatabaseModels;
using ModelLib.DatabaseResponse;
using ModelLib.ResponseModel;
using Newtonsoft.Json;

namespace AspNetCore.Controllers
{
    public class HomeController : Controller
    {
        private readonly IImages _images;

        public HomeController(IImages images)
        {
            _images = images;
        }

        public async Task<IActionResult> WebSearch(string SearchText)
        {
            ViewBag.SearchText = SearchText;
            var response = JsonConvert.DeserializeObject<ResponseModel>(await _images.WebSearch(SearchText ?? string.Empty));
            // A failed image search still gives a model with an empty ImageUploads list, so the
            // Users assignment below has an object to write to.
            var model = response.IsSuccess ? JsonConvert.DeserializeObject<SearchPageBinding>(response.Data) : new SearchPageBinding { ImageUploads = new List<ImageUploads>() };
            // The Users tab lists the users whose user name holds the text, as CompleteSearch finds them.
            var users = JsonConvert.DeserializeObject<ResponseModel>(await _images.CompleteSearch(SearchText ?? string.Empty));
            model.Users = JsonConvert.DeserializeObject<SearchPageBinding>(users.Data).Users;
            return View(model);
        }
    }
}
