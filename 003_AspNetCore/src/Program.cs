/*
 * Configures and starts the web app. Before Build it registers the MySQL DatabaseContext from the
 * DefaultConnection string and binds three options classes to settings sections of the same names.
 * It then adds the business and email services with one instance per request, adds the cipher as
 * one shared instance, and copies the SMS gateway address into a static. After Build it creates
 * the database schema if it is absent, then serves static files and routes requests to
 * controllers.
 */
using BusinessLib.Blogs;
using BusinessLib.Brands;
using BusinessLib.CameraModels;
using BusinessLib.Categories;
using BusinessLib.City;
using BusinessLib.Helper;
using BusinessLib.Images;
using BusinessLib.Login;
using BusinessLib.State;
using BusinessLib.Tags;
using BusinessLib.UserProfileData;
using DatabaseLib;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ModelLib.UtilityModel;
using UtilityLib.Email;
using UtilityLib.EncryptDecrypt;
using UtilityLib.SMS;

var builder = WebApplication.CreateBuilder(args);

var connection = builder.Configuration.GetConnectionString("DefaultConnection");
// ServerVersion.AutoDetect connects to the server while services are registered, so the database
// must be reachable at startup.
builder.Services.AddDbContext<DatabaseContext>(options => options.UseMySql(connection, ServerVersion.AutoDetect(connection)));
builder.Services.Configure<WebLinkConfiguration>(builder.Configuration.GetSection(nameof(WebLinkConfiguration)));
builder.Services.Configure<Configration>(builder.Configuration.GetSection(nameof(Configration)));
builder.Services.Configure<SmtpOptions>(builder.Configuration.GetSection(nameof(SmtpOptions)));

builder.Services.AddScoped<IBlog, BlogServices>();
builder.Services.AddScoped<IBrands, BrandsService>();
builder.Services.AddScoped<ICameraModels, CameraModelServices>();
builder.Services.AddScoped<ICategories, CategoriesService>();
builder.Services.AddScoped<ICity, CityService>();
builder.Services.AddScoped<Istate, StateService>();
builder.Services.AddScoped<IHelper, HelperService>();
builder.Services.AddScoped<IImages, ImageServices>();
builder.Services.AddScoped<ILogin, LoginService>();
builder.Services.AddScoped<ITags, TagsService>();
builder.Services.AddScoped<IUserProfile, UserProfileService>();
builder.Services.AddScoped<IEmailService, EmailService>();
// The key is fixed for the whole process; text encrypted under one EncryptionKey no longer
// decrypts once the key is changed.
builder.Services.AddSingleton<IEncrypDecrypt>(new EncrypDecrypt(builder.Configuration["EncryptionKey"]));
SMSSend.GatewayUrl = builder.Configuration["SmsGatewayUrl"];

builder.Services.AddControllersWithViews();

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    // The context is scoped, so it is resolved inside a scope; EnsureCreated creates the schema
    // only when the database or its tables are absent and does not alter existing tables.
    scope.ServiceProvider.GetRequiredService<DatabaseContext>().Database.EnsureCreated();
}

app.UseStaticFiles();
app.UseRouting();
// With these defaults "/" runs Home's WebSearch, and /WebBlogs/vendorlist/2 calls vendorlist with
// id 2.
app.MapControllerRoute("default", "{controller=Home}/{action=WebSearch}/{id?}");

app.Run();

public partial class Program { }
