/*
 * Sets up the Entity Framework Core session for the app's tables, with one DbSet per entity type.
 * The caller supplies the options, and model building adds seed data for a single administrator
 * registration.
 */
using Microsoft.EntityFrameworkCore;
using ModelLib;
using ModelLib.DatabaseModels;

namespace DatabaseLib
{
    public class DatabaseContext:DbContext
    {
        /// <summary>
        /// Provider and connection settings come only from the injected options; the context
        /// configures none itself.
        /// </summary>
        public DatabaseContext(DbContextOptions<DatabaseContext> options): base(options)
        {
        }

        /// <summary>
        /// By EF Core convention each property name becomes its entity's default table name, so
        /// renaming one changes the mapped table.
        /// </summary>
        public DbSet<Blogs> Blogs { get; set; }
        public DbSet<Brands> Brands { get; set; }
        public DbSet<CameraModels> CameraModels { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<City> City { get; set; }
        public DbSet<ContactUs> ContactUs { get; set; }
        public DbSet<Enquriy> Enquriy { get; set; }
        public DbSet<ImageTagMappings> ImageTagMappings { get; set; }
        public DbSet<ImageUploads> ImageUploads { get; set; }
        public DbSet<LoginOtps> LoginOtps { get; set; }
        public DbSet<MobileEmailVerifications> MobileEmailVerifications { get; set; }
        public DbSet<Registration> Registrations { get; set; }
        public DbSet<ResetPasswordLink> ResetPasswordLinks { get; set; }
        public DbSet<State> State { get; set; }
        public DbSet<Tags> Tags { get; set; }
        public DbSet<UserAchievements> UserAchievements { get; set; }
        public DbSet<UserInviteLink> UserInviteLink { get; set; }
        public DbSet<UserProfile> UserProfile { get; set; }
        public DbSet<UserServices> UserServices { get; set; }
        public DbSet<UserTagMapping> UserTagMapping { get; set; }
        public DbSet<UserTestimonials> UserTestimonials { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Every BaseClass row points at Registration 1 through CreatedBy and ModifiedBy by
            // default, so the administrator ships with the schema.
            var seeded = new System.DateTime(2024, 1, 1);
            // Seed data needs explicit keys, so RegistrationID is set by hand. The fixed timestamp
            // keeps the seed the same between migrations; a value like the current time would emit
            // an update in every new migration.
            modelBuilder.Entity<Registration>().HasData(new Registration
            {
                RegistrationID = 1, Name = "Administrator", UserName = "admin", UserType = 1,
                IsProfileComplete = true, CreatedDate = seeded, ModifiedDate = seeded
            });
        }
    }
}
