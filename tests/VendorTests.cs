/*
 * Tests of the user profile service run directly against it, with no HTTP layer. They cover CRUD
 * on services, testimonials and achievements, the vendor directory queries, and filtered vendor
 * search. Each call's result is unwrapped with the fixture's Data and Read helpers. The CRUD tests
 * use user 1 as owner and a second vendor from the fixture to check that titles are unique per
 * owner and that a non-owner cannot delete. They also check that an edit without a new image keeps
 * the stored one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BusinessLib.Images;
using BusinessLib.UserProfileData;
using ModelLib.DatabaseModels;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    [Collection("app")]
    public class VendorTests(AppFixture app)
    {
        /// <summary>
        /// The service is resolved from the fixture anew on each access, not cached in a field.
        /// </summary>
        private IUserProfile Profiles => app.Service<IUserProfile>();

        [Fact]
        public async Task Services_are_added_edited_keeping_their_image_read_and_deleted()
        {
            var title = Unique("Service");
            // The new row's id comes from the returned data and is reused by the edit, read and
            // delete calls below.
            var id = Data<UserServices>(await Profiles.AddServices(title, 1, 20000, "Weddings", "service.jpg")).ServicesID;
            // A second service with the same title for the same owner is rejected with this exact
            // message.
            Assert.Equal("Services already exists.", Read(await Profiles.AddServices(title, 1, 1, "again", "x.jpg")).ErrorMessage);
            var other = app.AddVendor(2).RegistrationId;
            // The same title under another owner is accepted, so the duplicate check is per owner.
            Assert.True(Read(await Profiles.AddServices(title, other, 1, "theirs", "x.jpg")).IsSuccess);
            // A non-owner's delete reports the service as not found, so the owner's row survives
            // for the edit below.
            Assert.Equal("Service not found.", Read(await Profiles.DeleteService(id, other)).ErrorMessage);
            // An empty image argument keeps the stored image while the price changes from 20000 to
            // 25000, as the next read confirms.
            Assert.True(Read(await Profiles.EditServices(id, title, 1, 25000, "Weddings and more", "")).IsSuccess);
            var stored = Data<UserServices>(await Profiles.GetServiceById(id));
            Assert.Equal(("service.jpg", 25000), (stored.ServiceImage, stored.PriceRange));
            Assert.True(Read(await Profiles.DeleteService(id, 1)).IsSuccess);
            // An unknown id gives "Service not found." on delete but "Services not found." on
            // edit; both strings are asserted exactly.
            Assert.Equal("Service not found.", Read(await Profiles.DeleteService(long.MaxValue, 1)).ErrorMessage);
            Assert.Equal("Services not found.", Read(await Profiles.EditServices(long.MaxValue, "t", 1, 1, "d", "")).ErrorMessage);
        }

        [Fact]
        public async Task Testimonials_are_added_edited_keeping_their_image_read_and_deleted()
        {
            var name = Unique("Client");
            var id = Data<UserTestimonials>(await Profiles.AddTestimonial(name, 1, "Great", "face.jpg")).TestimonialID;
            Assert.False(Read(await Profiles.AddTestimonial(name, 1, "again", "x.jpg")).IsSuccess);
            var other = app.AddVendor(2).RegistrationId;
            Assert.True(Read(await Profiles.AddTestimonial(name, other, "theirs", "x.jpg")).IsSuccess);
            Assert.False(Read(await Profiles.DeleteTestimonial(id, other)).IsSuccess);
            // A null image keeps the stored image. The result of this edit is not checked; only
            // the read-back is.
            await Profiles.EditTestimonial(id, name, 1, "Great work", null);
            var stored = Data<UserTestimonials>(await Profiles.GetTestimonialById(id));
            Assert.Equal(("face.jpg", "Great work"), (stored.Image, stored.Description));
            // A non-empty image replaces the stored one.
            await Profiles.EditTestimonial(id, name, 1, "Great work", "new.jpg");
            Assert.Equal("new.jpg", Data<UserTestimonials>(await Profiles.GetTestimonialById(id)).Image);
            Assert.True(Read(await Profiles.DeleteTestimonial(id, 1)).IsSuccess);
            Assert.False(Read(await Profiles.GetTestimonialById(long.MaxValue)).IsSuccess);
        }

        [Fact]
        public async Task Achievements_are_added_edited_keeping_their_image_read_and_deleted()
        {
            var title = Unique("Award");
            var id = Data<UserAchievements>(await Profiles.AddAchivement(title, 1, "Best", "award.jpg")).AchievementID;
            // Achievements follow the same per-owner duplicate rule, with the method names spelled
            // as they stand.
            Assert.False(Read(await Profiles.AddAchivement(title, 1, "again", "x.jpg")).IsSuccess);
            var other = app.AddVendor(2).RegistrationId;
            Assert.True(Read(await Profiles.AddAchivement(title, other, "theirs", "x.jpg")).IsSuccess);
            Assert.Equal("Achievement not found.", Read(await Profiles.DeleteAchievement(id, other)).ErrorMessage);
            // Here an empty string, not null, must keep the stored image.
            await Profiles.EditAchivement(id, title, 1, "Best of year", "");
            var stored = Data<UserAchievements>(await Profiles.GetAchivementById(id));
            Assert.Equal(("award.jpg", "Best of year"), (stored.AchievementImage, stored.Description));
            Assert.True(Read(await Profiles.DeleteAchievement(id, 1)).IsSuccess);
            Assert.Equal("Achievement not found.", Read(await Profiles.DeleteAchievement(long.MaxValue, 1)).ErrorMessage);
        }

        [Fact]
        public async Task Vendor_directory_lists_and_details_vendors()
        {
            var tag = await app.NewTag();
            // A vendor of a different type is added next to the one under test.
            app.AddVendor(13);
            var vendor = app.AddVendor(12, tags: tag.TagId);
            await Profiles.AddServices(Unique("Service"), vendor.RegistrationId, 100, "d", "s.jpg");
            // The second service is deleted again, so the later lookup by user name should see
            // exactly one.
            var gone = Data<UserServices>(await Profiles.AddServices(Unique("Service"), vendor.RegistrationId, 100, "d", "s.jpg")).ServicesID;
            await Profiles.DeleteService(gone, vendor.RegistrationId);
            await app.Service<IImages>().ImagesAdd(new ImageUploads { Description = "d", ImageUrl = "v.jpg" }, vendor.RegistrationId, tag.TagId.ToString());
            // The second image is uploaded with an empty tag string and then deleted, so the
            // lookup by URL should list only v.jpg.
            var removed = Data<ImageUploads>(await app.Service<IImages>().ImagesAdd(new ImageUploads { Description = "d", ImageUrl = "gone.jpg" }, vendor.RegistrationId, ""));
            await app.Service<IImages>().DeleteImage(removed.ImageId, vendor.RegistrationId);

            Assert.Contains(Data<ModelLib.DatabaseResponse.UserListForFrontEnd>(await Profiles.ListUsers()).AllUser, p => p.RegistrationId == vendor.RegistrationId);
            // The listing by type must carry the vendor's city and state, and its tag mapping with
            // the tag's name.
            var byType = Data<UserDetail>(await Profiles.ListByUserType(12, ""));
            var listed = byType.UserProfileList.Single(p => p.RegistrationId == vendor.RegistrationId);
            Assert.Equal((vendor.cities.city, vendor.states.state), (listed.cities.city, listed.states.state));
            Assert.Contains(byType.UserTagsMappingList, p => p.RegistrationId == vendor.RegistrationId && p.Tag.TagName == tag.TagName);

            var byUrl = Data<UserDetail>(await Profiles.UserDataByUrl(vendor.Url));
            Assert.Equal(vendor.Registration.Name, byUrl.UserProfile.Registration.Name);
            Assert.Equal("v.jpg", byUrl.ImageUploadslist.Single().ImageUrl);
            // An unknown URL and an unknown user name both give "User not found."
            Assert.Equal("User not found.", Read(await Profiles.UserDataByUrl(Unique("nobody"))).ErrorMessage);
            Assert.Equal(vendor.RegistrationId, Data<List<UserProfile>>(await Profiles.UserDetail(vendor.RegistrationId)).Single().RegistrationId);
            Assert.False(Read(await Profiles.UserDetail(long.MaxValue)).IsSuccess);
            var byName = Data<UserDetail>(await Profiles.GetIdByData(vendor.Registration.UserName));
            // The lookup by user name fills both profile properties with the same vendor.
            Assert.Equal((vendor.RegistrationId, vendor.RegistrationId), (byName.UserProfile.RegistrationId, byName.UserProfiles.RegistrationId));
            Assert.Single(byName.UserServices);
            Assert.Equal("User not found.", Read(await Profiles.GetIdByData(Unique("nobody"))).ErrorMessage);
            Assert.Contains(Data<List<UserTagMapping>>(await Profiles.UserTagMappingList()), p => p.RegistrationId == vendor.RegistrationId && p.Tag.TagId == tag.TagId);
        }

        [Fact]
        public async Task Vendor_search_filters_by_name_tags_price_band_and_rating()
        {
            // In the tests shown, type 21 is used only here, so an unfiltered search should return
            // exactly these three vendors.
            const int type = 21;
            var tag = await app.NewTag();
            var cheap = app.AddVendor(type, "34999", 3, tag.TagId);
            var edge = app.AddVendor(type, "69999", 4);
            var dear = app.AddVendor(type, "70000", 5, tag.TagId);

            // The ids are sorted so the assertions compare sets, whatever order the service
            // returns them in.
            async Task<long[]> Search(string name = "", string tags = "", string price = "", int rating = 0) =>
                Data<List<UserProfile>>(await Profiles.SearchUserByName(name, type, tags, price, rating)).Select(p => p.RegistrationId).OrderBy(p => p).ToArray();
            Assert.Equal(3, (await Search()).Length);
            Assert.Equal(new[] { edge.RegistrationId }, await Search(name: edge.Registration.Name));
            Assert.Equal(new[] { cheap.RegistrationId, dear.RegistrationId }, await Search(tags: tag.TagId.ToString()));
            // Price bands: 34999 falls in band 1, 69999 in band 2 and 70000 in band 3, so each
            // band returns one vendor.
            Assert.Equal(new[] { cheap.RegistrationId }, await Search(price: "1"));
            Assert.Equal(new[] { edge.RegistrationId }, await Search(price: "2"));
            Assert.Equal(new[] { dear.RegistrationId }, await Search(price: "3"));
            // Both tagged vendors match the tag, and rating 5 leaves only the 70000 vendor, whose
            // rating is 5 while the other's is 3.
            Assert.Equal(new[] { dear.RegistrationId }, await Search(tags: tag.TagId.ToString(), rating: 5));
        }
    }
}
