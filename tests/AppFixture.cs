using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DatabaseLib;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using ModelLib.DatabaseModels;
using ModelLib.ResponseModel;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program itself, on a database of its own (vendorsite_test) that is made fresh for the run.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        public WebApplicationFactory<Program> Factory { get; }

        public AppFixture()
        {
            Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b =>
            {
                b.UseSetting("ConnectionStrings:DefaultConnection", "Server=127.0.0.1;Port=3306;Database=vendorsite_test;User=vendorsite;Password=vendorsite");
                b.UseSetting("WebLinkConfiguration:WebsiteLink", "http://localhost/");
            });
            var context = Service<DatabaseContext>();
            context.Database.EnsureDeleted();
            context.Database.EnsureCreated();
        }

        /// <summary>A service from a new scope, as one request of the program gets it.</summary>
        public T Service<T>() => Factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

        /// <summary>A vendor with a full profile in a state and a city of its own, mapped to the given tags.</summary>
        public UserProfile AddVendor(int userType, string price = "50000", int rating = 4, params long[] tags)
        {
            var db = Service<DatabaseContext>();
            var profile = new UserProfile
            {
                Registration = new Registration { Name = Unique("Vendor"), UserName = Unique("vendor"), MobileNumber = Unique("7"), Email = Unique("v") + "@example.com", UserType = userType, IsProfileComplete = true },
                states = new State { state = Unique("State") }, cities = new City { city = Unique("City") },
                Pricerange = price, Googlestarrating = rating, Url = Unique("url"), CardImage = "card.jpg"
            };
            db.Add(profile);
            db.SaveChanges();
            db.AddRange(tags.Select(t => new UserTagMapping { RegistrationId = profile.RegistrationId, TagId = t }));
            db.SaveChanges();
            return profile;
        }

        public async System.Threading.Tasks.Task<Tags> NewTag(string name = null) =>
            Data<Tags>(await Service<BusinessLib.Tags.ITags>().Add(new Tags { TagName = name ?? Unique("Tag"), Url = Unique("tag") }, 1));

        public static ResponseModel Read(string json) => JsonConvert.DeserializeObject<ResponseModel>(json);

        public static T Data<T>(string json) => JsonConvert.DeserializeObject<T>(Read(json).Data);

        /// <summary>For a ResponseModel's Data where the service hands the model back, and for a page's rows.</summary>
        public static T JsonData<T>(string json) => JsonConvert.DeserializeObject<T>(json);

        public static List<T> Rows<T>(string json) => JsonData<List<T>>(json);

        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..10];

        /// <summary>Waits until a line of the file (the mail or SMS log) contains every text.</summary>
        public static bool Logged(string file, params string[] texts)
        {
            var path = Path.Combine(Root, ".run", file);
            for (var i = 0; i < 50; i++)
            {
                if (File.Exists(path))
                {
                    var log = File.ReadAllText(path);
                    if (texts.All(log.Contains)) return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "VendorSite.slnx"))) dir = dir.Parent;
            return dir.FullName;
        }

        public void Dispose() => Factory.Dispose();
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
