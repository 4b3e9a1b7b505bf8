/*
 * Checks the blog service: its admin jobs on blogs, the visitors' list and detail pages, and the
 * enquiry calls that store a message and mail it out. Blogs need a category, so NewCategory makes
 * one through the category service and NewBlog adds a blog under it with a unique title and Url.
 * Both helpers pass 1 as the acting user id. The enquiry test reads the table directly through
 * DatabaseContext and waits on the mail log through Logged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BusinessLib.Blogs;
using BusinessLib.Categories;
using DatabaseLib;
using ModelLib.DatabaseModels;
using ModelLib.DatabaseResponse;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    [Collection("app")]
    public class ContentTests(AppFixture app)
    {
        private IBlog Blogs => app.Service<IBlog>();

        private async Task<Category> NewCategory() =>
            Data<Category>(await app.Service<ICategories>().Add(new Category { CategoryName = Unique("Cat"), Url = Unique("cat") }, 1));

        /// <summary>
        /// A title can be passed in. Otherwise a unique one keeps the paged search by title at
        /// exactly one match.
        /// </summary>
        private async Task<Blogs> NewBlog(long category, string title = null) =>
            Data<Blogs>(await Blogs.Add(new Blogs { CategoryID = category, BlogTitle = title ?? Unique("Title"), BlogUrl = Unique("blog"), Description = "text" }, 1));

        [Fact]
        public async Task Blog_administration_jobs_and_their_rules()
        {
            var category = await NewCategory();
            var blog = await NewBlog(category.CategoryId);
            // Reusing only the Url of an existing blog is refused with the general duplicate
            // message.
            Assert.Equal("Blog already exists.", Read(await Blogs.Add(new Blogs { CategoryID = category.CategoryId, BlogTitle = Unique("T"), BlogUrl = blog.BlogUrl }, 1)).ErrorMessage);
            Assert.Equal(blog.BlogID, Data<Blogs>(await Blogs.CheckIfExists(blog.BlogUrl)).BlogID);

            var stored = JsonData<Blogs>((await Blogs.GetDataById(blog.BlogID)).Data);
            stored.Description = "changed";
            Assert.True(Read(await Blogs.Update(stored, 1)).IsSuccess);
            var other = await NewBlog(category.CategoryId);
            // On Update, a title that differs only in case gives "Blog already exists.", while a
            // clashing Url gives the separate "Blog Url already exists.". The title is made unique
            // first so that the Url check is the one reached.
            other.BlogTitle = blog.BlogTitle.ToUpper();
            Assert.Equal("Blog already exists.", Read(await Blogs.Update(other, 1)).ErrorMessage);
            other.BlogTitle = Unique("T");
            other.BlogUrl = blog.BlogUrl;
            Assert.Equal("Blog Url already exists.", Read(await Blogs.Update(other, 1)).ErrorMessage);

            // Deactivation hides the blog from FrontEndList, the visitors' list, but not from the
            // admin List or the paged count; Delete removes it from both.
            Assert.Equal("Blog deactivated successfully.", Read(await Blogs.ActiveInactiveData(blog.BlogID, false, 1)).SuccessMessage);
            Assert.DoesNotContain(Data<List<Blogs>>(await Blogs.FrontEndList()), p => p.BlogID == blog.BlogID);
            Assert.Contains(Data<List<Blogs>>(await Blogs.List()), p => p.BlogID == blog.BlogID);
            Assert.Equal(1, (await Blogs.GetPaginated(blog.BlogTitle, 1, 10, "", "desc")).Item2);
            Assert.True(Read(await Blogs.Delete(blog.BlogID, 1)).IsSuccess);
            Assert.DoesNotContain(Data<List<Blogs>>(await Blogs.List()), p => p.BlogID == blog.BlogID);
            Assert.Equal(0, (await Blogs.GetPaginated(blog.BlogTitle, 1, 10, "", "desc")).Item2);
            Assert.Equal("Blog not found.", Read(await Blogs.Delete(long.MaxValue, 1)).ErrorMessage);
            Assert.False((await Blogs.GetDataById(long.MaxValue)).IsSuccess);
        }

        [Fact]
        public async Task Visitors_read_active_blogs_with_related_posts_of_the_same_category()
        {
            // Four blogs: the one being read, a related one in the same category, an inactive one
            // in that category, and an active one in another category.
            var category = await NewCategory();
            var blog = await NewBlog(category.CategoryId);
            var related = await NewBlog(category.CategoryId);
            var inactive = await NewBlog(category.CategoryId);
            await Blogs.ActiveInactiveData(inactive.BlogID, false, 1);
            var elsewhere = await NewBlog((await NewCategory()).CategoryId);

            var list = Data<List<Blogs>>(await Blogs.FrontEndList());
            Assert.Equal(category.CategoryName, list.Single(p => p.BlogID == blog.BlogID).Category.CategoryName);
            Assert.DoesNotContain(list, p => p.BlogID == inactive.BlogID);
            var detail = Data<BlogDetail>(await Blogs.BlogDetailByUrl(blog.BlogUrl));
            Assert.Equal(blog.BlogTitle, detail.Blog.BlogTitle);
            // RecentBlogs holds exactly the related blog, so it leaves out the blog itself,
            // inactive blogs and blogs of other categories.
            Assert.Equal(new[] { related.BlogID }, detail.RecentBlogs.Select(p => p.BlogID));
            // An inactive blog cannot be opened by its Url.
            Assert.Equal("Blog not found.", Read(await Blogs.BlogDetailByUrl(inactive.BlogUrl)).ErrorMessage);
        }

        [Fact]
        public async Task Enquiries_are_saved_and_mailed_to_sender_admin_and_vendor()
        {
            var sender = Unique("sender") + "@example.com";
            var vendor = Unique("vendor") + "@example.com";
            var message = Unique("Please quote ");
            // Logged polls .run/smtp.log under the solution root, up to 50 times 100 ms apart,
            // until the file holds all three recipient lines and the message.
            Assert.True(Read(await Blogs.Addenquery("Asha", sender, "9000000001", message, 5, vendor)).IsSuccess);
            Assert.Equal(sender, app.Service<DatabaseContext>().Enquriy.Single(p => p.Message == message).Email);
            Assert.True(Logged("smtp.log", "To: " + sender, "To: admin@localhost", "To: " + vendor, message));

            var offer = Unique("Offer ");
            // The offer enquiry has no vendor address and is checked only for being stored.
            Assert.True(Read(await Blogs.Addofferenquery("Ravi", sender, "9000000002", offer)).IsSuccess);
            Assert.True(app.Service<DatabaseContext>().Enquriy.Any(p => p.Message == offer));

            var profile = app.AddVendor(2);
            // GetvendordataById returns the vendor's Registration, and unknown ids give "Data not
            // found.".
            Assert.Equal(profile.Registration.Email, Data<Registration>(await Blogs.GetvendordataById(profile.RegistrationId)).Email);
            Assert.Equal("Data not found.", Read(await Blogs.GetvendordataById(long.MaxValue)).ErrorMessage);
        }
    }
}
