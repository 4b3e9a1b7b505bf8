/*
 * Covers image uploads, the paged image lists and their filters, site search, search suggestions
 * and the contact-us inbox. Upload sends an image with a unique ImageUrl for a user, with its tags
 * given as one comma-separated string of tag ids, and returns the stored upload. Vendors come from
 * AddVendor, so each one has a registration of its own. Searches use a unique word so that only
 * rows made by the test can match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BusinessLib.Categories;
using BusinessLib.Helper;
using BusinessLib.Images;
using BusinessLib.UserProfileData;
using ModelLib.DatabaseModels;
using ModelLib.DatabaseResponse;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    [Collection("app")]
    public class ImageAndSearchTests(AppFixture app)
    {
        private IImages Images => app.Service<IImages>();

        /// <summary>
        /// Camera and category default to 0, which the GetPaginated filters below treat as no
        /// filter.
        /// </summary>
        private async Task<ImageUploads> Upload(long user, string tags, long camera = 0, long category = 0, string description = "photo") =>
            Data<ImageUploads>(await Images.ImagesAdd(new ImageUploads { CameraModelId = camera, CategoryId = category, Description = description, ImageUrl = Unique("img") + ".jpg" }, user, tags));

        [Fact]
        public async Task Images_are_added_with_tags_up_to_25_a_user_listed_paged_and_deleted()
        {
            var (tag, other) = (await app.NewTag(), await app.NewTag());
            var user = app.AddVendor(2).RegistrationId;
            // The first upload carries both tags, camera 7 and category 3, and the 24 fillers
            // carry only the other tag. That makes 25 images, and the 26th add is refused, so one
            // user holds at most 25 images.
            var first = await Upload(user, $"{tag.TagId},{other.TagId}", camera: 7, category: 3, description: "Sunset");
            for (var i = 1; i < 25; i++) await Upload(user, other.TagId.ToString(), description: "filler");
            Assert.Equal("Image could not be added.", Read(await Images.ImagesAdd(new ImageUploads { Description = "one too many" }, user, tag.TagId.ToString())).ErrorMessage);

            Assert.Equal(25, Data<List<ImageUploads>>(await Images.ImagesListById(user)).Count);
            Assert.Contains(Data<List<ImageUploads>>(await Images.ImagesList()), p => p.ImageId == first.ImageId);
            // Each filter used alone, with 0 for the unused ones, picks out only the first image
            // among the user's 25. GetPaginated returns the page's rows as JSON together with the
            // total count.
            foreach (var (camera, category, tagId) in new[] { (7L, 0L, 0L), (0L, 3L, 0L), (0L, 0L, tag.TagId) })
            {
                var (page, count) = await Images.GetPaginated(camera, category, tagId, user, "", 1, 10, "", "desc");
                Assert.Equal(1, count);
                Assert.Equal(first.ImageId, Rows<ImageUploads>(page).Single().ImageId);
            }
            // Searching "fill" matches the 24 fillers. Page 2 of size 10 covers matches 11 to 20,
            // so it holds 10 rows while the total stays 24.
            var (byUser, total) = await Images.GetPaginatedByUser(user, "fill", 2, 10, "Description", "asc");
            Assert.Equal((24, 10), (total, Rows<ImageUploads>(byUser).Count));

            // Once deleted, the image no longer matches the tag filter, and a random id gives
            // "Image not found.".
            Assert.True(Read(await Images.DeleteImage(first.ImageId, user)).IsSuccess);
            Assert.Equal(0, (await Images.GetPaginated(0, 0, tag.TagId, user, "", 1, 10, "", "desc")).Item2);
            Assert.Equal("Image not found.", Read(await Images.DeleteImage(Guid.NewGuid(), user)).ErrorMessage);

            // An empty tag string uploads an untagged image. Only its uploader can delete it:
            // another user gets the same "Image not found." as an unknown id would.
            var stranger = app.AddVendor(2).RegistrationId;
            var untagged = await Upload(stranger, "");
            Assert.Equal("Image not found.", Read(await Images.DeleteImage(untagged.ImageId, user)).ErrorMessage);
            Assert.True(Read(await Images.DeleteImage(untagged.ImageId, stranger)).IsSuccess);
        }

        [Fact]
        public async Task Site_search_finds_categories_tags_their_images_and_users()
        {
            var word = Unique("Word");
            // The word is in a category name and in a tag name. One image is reached through the
            // category and the other through the tag, so WebSearch returns both, each with its
            // uploader in CreatedUser.
            var category = Data<Category>(await app.Service<ICategories>().Add(new Category { CategoryName = word + "Cat", Url = Unique("cat") }, 1));
            var tag = await app.NewTag(word + "Tag");
            var vendor = app.AddVendor(2);
            var inCategory = await Upload(vendor.RegistrationId, (await app.NewTag()).TagId.ToString(), category: category.CategoryId);
            var tagged = await Upload(vendor.RegistrationId, tag.TagId.ToString());

            var found = Data<SearchPageBinding>(await Images.WebSearch(word));
            Assert.Equal(category.CategoryId, found.Category.Single().CategoryId);
            Assert.Equal(tag.TagId, found.Tags.Single().TagId);
            Assert.Equal(new[] { inCategory.ImageId, tagged.ImageId }.OrderBy(p => p), found.ImageUploads.Select(p => p.ImageId).OrderBy(p => p));
            Assert.All(found.ImageUploads, p => Assert.Equal(vendor.Registration.Name, p.CreatedUser.Name));

            // CompleteSearch matches the lower-cased word, so the match ignores case, and a
            // vendor's user name finds that vendor in Users.
            var complete = Data<SearchPageBinding>(await Images.CompleteSearch(word.ToLower()));
            Assert.Equal(tag.TagId, complete.Tags.Single().TagId);
            Assert.Equal(vendor.RegistrationId, Data<SearchPageBinding>(await Images.CompleteSearch(vendor.Registration.UserName)).Users.Single().RegistrationID);

            // The home page data includes the new image, the new tag and the new category.
            var home = Data<SearchPageBinding>(await Images.HomePageData());
            Assert.Contains(home.ImageUploads, p => p.ImageId == tagged.ImageId);
            Assert.Contains(home.Tags, p => p.TagId == tag.TagId);
            Assert.Contains(home.Category, p => p.CategoryId == category.CategoryId);

            // With the category's image deleted, the search returns only the tagged image.
            await Images.DeleteImage(inCategory.ImageId, vendor.RegistrationId);
            Assert.Equal(new[] { tagged.ImageId }, Data<SearchPageBinding>(await Images.WebSearch(word)).ImageUploads.Select(p => p.ImageId));
        }

        [Fact]
        public async Task Suggestions_come_from_tags_or_from_users()
        {
            var word = Unique("Sug");
            var tag = await app.NewTag(word + "Tag");
            var vendor = app.AddVendor(2);

            // Type 1 searches tag names, here with the word upper-cased, and labels hits
            // "TagName". Type 2 searches user names and labels this vendor "Vendor".
            var tags = JsonData<List<SearchSuggestions>>((await app.Service<IHelper>().GetDataBasedOnSearchSuggestions(word.ToUpper(), 1)).Data);
            Assert.Equal((tag.TagId, 1, "TagName"), (tags.Single().Id, tags.Single().TypeId, tags.Single().TypeName));
            var users = JsonData<List<SearchSuggestions>>((await app.Service<IHelper>().GetDataBasedOnSearchSuggestions(vendor.Registration.UserName, 2)).Data);
            Assert.Equal((vendor.RegistrationId, 2, "Vendor"), (users.Single().Id, users.Single().TypeId, users.Single().TypeName));
        }

        [Fact]
        public async Task Contact_us_inbox_adds_pages_reads_and_deletes()
        {
            var name = Unique("Sender");
            // The message is added through the profile service, but it is paged, read and deleted
            // through the helper service, and the unique sender name finds exactly this one.
            Assert.True(Read(await app.Service<IUserProfile>().AddContactUs(new ContactUs { Name = name, Email = "s@example.com", Mobile = "9", Message = "Hello" })).IsSuccess);
            var (page, count) = await app.Service<IHelper>().GetPaginatedContactUs(name, 1, 10, "", "desc");
            Assert.Equal(1, count);
            var id = Rows<ContactUs>(page).Single().ContactUsID;
            Assert.Equal("Hello", JsonData<ContactUs>((await app.Service<IHelper>().GetEnquiryDataById(id)).Data).Message);

            Assert.True(Read(await app.Service<IHelper>().DeleteContact(id, 1)).IsSuccess);
            Assert.Equal(0, (await app.Service<IHelper>().GetPaginatedContactUs(name, 1, 10, "", "desc")).Item2);
            // Unknown ids give "Enquiry not found." on delete and IsSuccess false on read.
            Assert.Equal("Enquiry not found.", Read(await app.Service<IHelper>().DeleteContact(long.MaxValue, 1)).ErrorMessage);
            Assert.False((await app.Service<IHelper>().GetEnquiryDataById(long.MaxValue)).IsSuccess);
        }
    }
}
