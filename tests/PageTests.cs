/*
 * Integration tests that request rendered pages through the fixture's HTTP client factory and
 * check the returned HTML for text from data seeded just before each request. Vendors, tags and
 * images are created through the fixture and the business services. Each test then reads one or
 * more pages as strings. Values come from the fixture's Unique helper, so assertions can look for
 * a plain substring without matching data from other tests.
 */
using System.Threading.Tasks;
using BusinessLib.Images;
using BusinessLib.Login;
using ModelLib.DatabaseModels;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    [Collection("app")]
    public class PageTests(AppFixture app)
    {
        /// <summary>
        /// Each call builds a fresh client and returns the body as a string; GetStringAsync throws
        /// on a non-success status, so each Get also fails the test when the page errors.
        /// </summary>
        private Task<string> Get(string url) => app.Factory.CreateClient().GetStringAsync(url);

        /// <summary>A vendor just registered, whose profile has no state or city yet.</summary>
        private async Task<string> Newcomer(int userType)
        {
            // The generated name is returned because the pages under test show vendors by name,
            // and the caller looks for that text.
            var name = Unique("Newcomer");
            await app.Service<ILogin>().AddWebsiteUser(new Registration { Name = name, UserName = Unique("user"), MobileNumber = Unique("9"), Email = Unique("m") + "@example.com", Password = "secret1", UserType = userType });
            return name;
        }

        [Fact]
        public async Task Search_page_lists_a_matching_image_with_its_uploader()
        {
            var word = Unique("Page");
            var tag = await app.NewTag(word);
            var vendor = app.AddVendor(2);
            // The tag id is passed as a string, and the file name contains the searched word, so
            // the search can find the image by the word.
            await app.Service<IImages>().ImagesAdd(new ImageUploads { Description = "d", ImageUrl = word + ".jpg" }, vendor.RegistrationId, tag.TagId.ToString());

            var html = await Get("/Home/WebSearch?SearchText=" + word);
            Assert.Contains(word + ".jpg", html);
            Assert.Contains(vendor.Registration.Name, html);
            // These markers show the search result came back as a full page with indexed result
            // items, not only as raw data.
            Assert.Contains("BindPartialPage", html);
            Assert.Contains("data-index=\"1\"", html);

            // The same search endpoint, queried with a user name, should also render a link to
            // that user's profile.
            var users = await Get("/Home/WebSearch?SearchText=" + vendor.Registration.UserName);
            Assert.Contains("/user/" + vendor.Registration.UserName, users);
            Assert.DoesNotContain("No Users Found", users);
        }

        [Fact]
        public async Task Vendor_list_shows_a_vendor_of_the_type_with_tags_city_and_state()
        {
            var tag = await app.NewTag();
            var vendor = app.AddVendor(31, tags: tag.TagId);
            var newcomer = await Newcomer(31);
            // The route ends with the type id 31, shared by the tagged vendor and the newcomer, so
            // the list must include a profile that has no city or state.
            var html = await Get("/WebBlogs/vendorlist/31");
            foreach (var text in new[] { vendor.Registration.Name, newcomer, tag.TagName, vendor.cities.city, vendor.states.state, "/lib/jquery/jquery.min.js", "/lib/tailwind/site.css" })
                Assert.Contains(text, html);
            // The stylesheet the page links to is fetched too, to confirm it is served and
            // contains a compiled utility rule.
            Assert.Contains(".w-5{", await Get("/lib/tailwind/site.css"));
        }

        [Fact]
        public async Task Vendor_search_request_returns_only_the_matching_vendors()
        {
            var tag = await app.NewTag();
            // Each of the other three vendors differs from this one in exactly one filter: tag,
            // price or rating.
            var match = app.AddVendor(32, "80000", 5, tag.TagId);
            var otherTag = app.AddVendor(32, "80000", 5);
            var otherPrice = app.AddVendor(32, "1000", 5, tag.TagId);
            var otherRating = app.AddVendor(32, "80000", 2, tag.TagId);

            // Price=3 selects the top band, which per the vendor search test starts at 70000, so
            // 80000 passes and 1000 is dropped.
            var html = await Get($"/WebBlogs/SearchVendorByName?SearchVendorByNumber=Vendor&TypeId=32&Tags={tag.TagId}&Price=3&rating=5");
            Assert.Contains(match.Registration.Name, html);
            Assert.Contains(tag.TagName, html);
            foreach (var other in new[] { otherTag, otherPrice, otherRating }) Assert.DoesNotContain(other.Registration.Name, html);
            // The search returns a fragment for insertion into the page, not a whole layout.
            Assert.DoesNotContain("<html", html);
            // Empty tags and price with rating=NaN must not break the search, which then matches
            // on name alone.
            Assert.Contains(match.Registration.Name, await Get($"/WebBlogs/SearchVendorByName?SearchVendorByNumber={match.Registration.Name}&TypeId=32&Tags=&Price=&rating=NaN"));
            var newcomer = await Newcomer(32);
            // A vendor with no city or state must still be found by name.
            Assert.Contains(newcomer, await Get($"/WebBlogs/SearchVendorByName?SearchVendorByNumber={newcomer}&TypeId=32&Tags=&Price=&rating=NaN"));
        }

        [Fact]
        public async Task Vendor_page_opens_inside_the_layout()
        {
            var vendor = app.AddVendor(2);
            var html = await Get("/WebBlogs/UserDetail/" + vendor.RegistrationId);
            Assert.Contains("BindPartialPage", html);
            Assert.Contains("id=\"wrapper\"", html);
        }
    }
}
