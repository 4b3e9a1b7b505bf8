/*
 * Exercises the catalogue services (categories, brands, camera models and tags) by resolving them
 * straight from the program's service container through the shared AppFixture. Every test makes
 * its own rows with Unique names and urls, because all tests of the "app" collection share one
 * database built once for the run, and xUnit runs the tests of one collection one after another.
 * Each service is walked through add, duplicate checks, lookup, update, deactivation, list, paged
 * count and delete. The service messages are compared word for word, so changing any message text
 * breaks these tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BusinessLib.Brands;
using BusinessLib.CameraModels;
using BusinessLib.Categories;
using BusinessLib.Images;
using BusinessLib.Tags;
using ModelLib.DatabaseModels;
using ModelLib.DatabaseResponse;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    /// <summary>
    /// Joins the "app" collection, so the fixture and its database are built once and handed in
    /// through the constructor parameter.
    /// </summary>
    [Collection("app")]
    public class CatalogueTests(AppFixture app)
    {
        /// <summary>
        /// Each read of these properties opens a new service scope, so every call below gets its
        /// own service and its own scoped objects, as separate requests would.
        /// </summary>
        private ICategories Categories => app.Service<ICategories>();
        private IBrands Brands => app.Service<IBrands>();
        private ICameraModels Cameras => app.Service<ICameraModels>();
        private ITags Tags => app.Service<ITags>();

        [Fact]
        public async Task Category_jobs_and_their_rules()
        {
            var category = new Category { CategoryName = Unique("Cat"), Url = Unique("cat") };
            // The second add differs only in name and reuses the Url, and it is refused, so a
            // shared Url alone counts as a duplicate.
            var id = Data<Category>(await Categories.Add(category, 1)).CategoryId;
            Assert.Equal("Category already exists.", Read(await Categories.Add(new Category { CategoryName = Unique("Cat"), Url = category.Url }, 1)).ErrorMessage);
            Assert.True(Read(await Categories.CheckIfCategoryExists(category.Url)).IsSuccess);

            // GetCategoryById returns a response object whose Data is the category's own JSON, so
            // it is read with JsonData rather than Data.
            var stored = JsonData<Category>((await Categories.GetCategoryById(id)).Data);
            stored.ShortDescription = "changed";
            Assert.True(Read(await Categories.Update(stored, 1)).IsSuccess);
            // A second category renamed to the first one's name is refused on Update, so names
            // must be unique as well as Urls.
            var other = Data<Category>(await Categories.Add(new Category { CategoryName = Unique("Cat"), Url = Unique("cat") }, 1));
            other.CategoryName = category.CategoryName;
            Assert.Equal("Category already exists.", Read(await Categories.Update(other, 1)).ErrorMessage);

            // Deactivation hides the category from List and from the Url check, and reactivating
            // it brings it back into List.
            Assert.Equal("Category deactivated successfully.", Read(await Categories.ActiveInactiveData(id, false, 1)).SuccessMessage);
            Assert.DoesNotContain(Data<List<Category>>(await Categories.List()), p => p.CategoryId == id);
            Assert.False(Read(await Categories.CheckIfCategoryExists(category.Url)).IsSuccess);
            await Categories.ActiveInactiveData(id, true, 1);
            Assert.Contains(Data<List<Category>>(await Categories.List()), p => p.CategoryId == id);

            // The paged search returns (rows, count), and Item2 is the count. It is 1 here because
            // the name is unique, and 0 once the row is deleted.
            Assert.Equal(1, (await Categories.GetPaginatedCategory(category.CategoryName, 1, 10, "", "desc")).Item2);
            Assert.True(Read(await Categories.Delete(id, 1)).IsSuccess);
            Assert.Equal(0, (await Categories.GetPaginatedCategory(category.CategoryName, 1, 10, "", "desc")).Item2);
            // Unknown ids give a message on Delete and IsSuccess false on GetCategoryById.
            Assert.Equal("Category not found.", Read(await Categories.Delete(long.MaxValue, 1)).ErrorMessage);
            Assert.False((await Categories.GetCategoryById(long.MaxValue)).IsSuccess);
        }

        [Fact]
        public async Task Brand_jobs_and_their_rules()
        {
            var url = Unique("brand");
            // Brands follow the same pattern keyed on BrandUrl, and CheckIfTagExists on the brand
            // service looks a brand up by Url and hands back the stored brand.
            var id = Data<Brands>(await Brands.Add(new Brands { BrandName = Unique("Brand"), BrandUrl = url }, 1)).BrandId;
            Assert.Equal("Brand already exists.", Read(await Brands.Add(new Brands { BrandName = Unique("Brand"), BrandUrl = url }, 1)).ErrorMessage);
            Assert.Equal(id, Data<Brands>(await Brands.CheckIfTagExists(url)).BrandId);
            Assert.False(Read(await Brands.CheckIfTagExists(Unique("none"))).IsSuccess);

            var other = Data<Brands>(await Brands.Add(new Brands { BrandName = Unique("Brand"), BrandUrl = Unique("brand") }, 1));
            // Changing only the case of the Url still collides, so the Url comparison ignores
            // case, and the clash has its own message.
            other.BrandUrl = url.ToUpper();
            Assert.Equal("Brand Url already exists.", Read(await Brands.Update(other, 1)).ErrorMessage);
            var stored = JsonData<Brands>((await Brands.GetBrandById(id)).Data);
            stored.BrandName = Unique("Renamed");
            Assert.True(Read(await Brands.Update(stored, 1)).IsSuccess);

            // After deactivation the brand leaves List and the Url check, but the paged search
            // still counts it; only Delete takes it out of that count.
            await Brands.ActiveInactiveData(id, false, 1);
            Assert.DoesNotContain(Data<List<Brands>>(await Brands.List()), p => p.BrandId == id);
            Assert.False(Read(await Brands.CheckIfTagExists(url)).IsSuccess);
            Assert.Equal(1, (await Brands.GetPaginatedBrands(stored.BrandName, 1, 10, "", "desc")).Item2);
            Assert.True(Read(await Brands.Delete(id, 1)).IsSuccess);
            Assert.Equal(0, (await Brands.GetPaginatedBrands(stored.BrandName, 1, 10, "", "desc")).Item2);
            // ActiveInactiveData also rejects ids that do not exist.
            Assert.Equal("Brand not found.", Read(await Brands.ActiveInactiveData(long.MaxValue, true, 1)).ErrorMessage);
        }

        [Fact]
        public async Task Camera_model_jobs_and_their_rules()
        {
            // Both camera models below hang off this one brand id.
            var brand = Data<Brands>(await Brands.Add(new Brands { BrandName = Unique("Brand"), BrandUrl = Unique("brand") }, 1)).BrandId;
            var name = Unique("Model");
            var id = Data<CameraModels>(await Cameras.Add(new CameraModels { BrandId = brand, Name = name, Url = Unique("model") }, 1)).CameraModelId;
            var second = Data<CameraModels>(await Cameras.Add(new CameraModels { BrandId = brand, Name = Unique("Model"), Url = Unique("model") }, 1));
            // The third add reuses the second model's Url and is refused.
            Assert.Equal("CameraModel already exists.", Read(await Cameras.Add(new CameraModels { BrandId = brand, Name = Unique("Model"), Url = second.Url }, 1)).ErrorMessage);
            Assert.Equal(second.CameraModelId, Data<CameraModels>(await Cameras.CheckIfExists(second.Url)).CameraModelId);
            // A model stored under a different brand id must not appear in ListByBrandId(brand),
            // which yields exactly the two models, compared after sorting by id.
            await Cameras.Add(new CameraModels { BrandId = brand + 1000, Name = Unique("Model"), Url = Unique("model") }, 1);
            Assert.Equal(new[] { id, second.CameraModelId }, Data<List<CameraModels>>(await Cameras.ListByBrandId(brand)).Select(p => p.CameraModelId).OrderBy(p => p));
            Assert.Equal(name, JsonData<CameraModels>((await Cameras.GetDataById(id)).Data).Name);

            // Giving the second model the first model's name makes Update report a duplicate, so
            // names are checked as well as Urls.
            second.Name = name;
            Assert.Equal("CameraModel already exists.", Read(await Cameras.Update(second, 1)).ErrorMessage);
            // A deactivated model can still be deleted, and after Delete it is gone from List and
            // from the paged search.
            Assert.True(Read(await Cameras.ActiveInactiveData(id, false, 1)).IsSuccess);
            Assert.True(Read(await Cameras.Delete(id, 1)).IsSuccess);
            Assert.DoesNotContain(Data<List<CameraModels>>(await Cameras.List()), p => p.CameraModelId == id);
            Assert.Equal(0, (await Cameras.GetPaginated(name, 1, 10, "", "desc")).Item2);
            Assert.Equal("CameraModel not found.", Read(await Cameras.Delete(long.MaxValue, 1)).ErrorMessage);
        }

        [Fact]
        public async Task Tag_jobs_find_by_id_and_by_url_in_any_case()
        {
            // The url mixes upper and lower case, and GetTagByUrl, GetTagById and CheckIfTagExists
            // are each called with it exactly as stored.
            var url = Unique("Tag-Url");
            var tag = Data<Tags>(await Tags.Add(new Tags { TagName = Unique("Tag"), Url = url }, 1));
            Assert.Equal("Tag already exists.", Read(await Tags.Add(new Tags { TagName = Unique("Tag"), Url = url }, 1)).ErrorMessage);
            Assert.Equal(tag.TagId, JsonData<Tags>((await Tags.GetTagByUrl(url)).Data).TagId);
            Assert.Equal(url, JsonData<Tags>((await Tags.GetTagById(tag.TagId)).Data).Url);
            Assert.True(Read(await Tags.CheckIfTagExists(url)).IsSuccess);

            var other = await app.NewTag();
            // Upper-casing the first tag's name on another tag still collides, so tag names are
            // compared without regard to case.
            other.TagName = tag.TagName.ToUpper();
            Assert.Equal("Tag already exists.", Read(await Tags.Update(other, 1)).ErrorMessage);
            // As with brands, a deactivated tag leaves List but is still counted by the paged
            // search until it is deleted.
            await Tags.ActiveInactiveData(tag.TagId, false, 1);
            Assert.DoesNotContain(Data<List<Tags>>(await Tags.List()), p => p.TagId == tag.TagId);
            Assert.Equal(1, (await Tags.GetPaginatedTags(tag.TagName, 1, 10, "", "desc")).Item2);
            Assert.True(Read(await Tags.Delete(tag.TagId, 1)).IsSuccess);
            Assert.Equal(0, (await Tags.GetPaginatedTags(tag.TagName, 1, 10, "", "desc")).Item2);
            Assert.False((await Tags.GetTagByUrl(Unique("none"))).IsSuccess);
        }

        [Fact]
        public async Task Tag_pages_list_the_tagged_images()
        {
            var tag = await app.NewTag();
            var vendor = app.AddVendor(2);
            // ImagesAdd takes the tag ids as one string, and this single id maps the new image to
            // the new tag.
            await app.Service<IImages>().ImagesAdd(new ImageUploads { Description = "tagged", ImageUrl = "t.jpg" }, vendor.RegistrationId, tag.TagId.ToString());

            // DetailsbyId returns the mapping rows with their images loaded. DetailsbyUrl returns
            // a TagDetailPage holding the tag and the same mappings, with each image's CreatedUser
            // filled in.
            var byId = Data<List<ImageTagMappings>>(await Tags.DetailsbyId(tag.TagId));
            Assert.Equal("t.jpg", byId.Single().ImageUploads.ImageUrl);
            var page = Data<TagDetailPage>(await Tags.DetailsbyUrl(tag.Url));
            Assert.Equal(tag.TagId, page.Tags.TagId);
            // Dropping the last character of the url makes the lookup fail, so DetailsbyUrl
            // matches the whole url, not a prefix.
            Assert.False(Read(await Tags.DetailsbyUrl(tag.Url[..^1])).IsSuccess);
            Assert.Equal(vendor.Registration.Name, page.ImageUploads.Single().ImageUploads.CreatedUser.Name);
            Assert.Equal("Tags not found.", Read(await Tags.DetailsbyId(long.MaxValue)).ErrorMessage);

            // Deleting the image removes it from both tag pages, which then give empty lists
            // rather than an error.
            await app.Service<IImages>().DeleteImage(byId.Single().ImageId, vendor.RegistrationId);
            Assert.Empty(Data<List<ImageTagMappings>>(await Tags.DetailsbyId(tag.TagId)));
            Assert.Empty(Data<TagDetailPage>(await Tags.DetailsbyUrl(tag.Url)).ImageUploads);
        }
    }
}
