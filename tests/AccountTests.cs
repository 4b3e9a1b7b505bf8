/*
 * Integration tests for accounts. Each test calls ILogin and a few other services resolved from
 * the shared AppFixture, then checks their unwrapped replies, the rows they leave in
 * DatabaseContext, and the mail and SMS records in smtp.log and sms.log. Every user, tag, city and
 * state is created with Unique values, so the tests share one database without touching each
 * other's rows. Expiry cases are made by moving a stored ExpiryDate into the past and saving, and
 * OTP codes are read from the tables rather than from the messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BusinessLib.City;
using BusinessLib.Login;
using BusinessLib.State;
using BusinessLib.Tags;
using DatabaseLib;
using ModelLib.DatabaseModels;
using ModelLib.DatabaseResponse;
using ModelLib.UtilityModel;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    /// <summary>
    /// Tests in the xUnit collection named app share its fixture and do not run in parallel with
    /// each other.
    /// </summary>
    [Collection("app")]
    public class AccountTests(AppFixture app)
    {
        private ILogin Login => app.Service<ILogin>();
        /// <summary>
        /// Db calls app.Service on every access, so tests that change a row keep one context in a
        /// local and save through the same context that loaded the row.
        /// </summary>
        private DatabaseContext Db => app.Service<DatabaseContext>();

        /// <summary>
        /// Every identifying field is unique, and the mobile parameter lets a test reuse an
        /// existing number to trigger the duplicate check; the default user type 2 is the vendor
        /// type.
        /// </summary>
        private static Registration NewUser(int userType = 2, string mobile = null) => new Registration
        {
            Name = Unique("Name"), UserName = Unique("user"), MobileNumber = mobile ?? Unique("9"),
            Email = Unique("mail") + "@example.com", Password = "secret1", UserType = userType
        };

        /// <summary>
        /// The id is copied from the reply, and Password is set back to "secret1" whatever
        /// AddWebsiteUser left on the passed object.
        /// </summary>
        private async Task<Registration> Register(int userType = 2)
        {
            var user = NewUser(userType);
            user.RegistrationID = Data<Registration>(await Login.AddWebsiteUser(user)).RegistrationID;
            user.Password = "secret1";
            return user;
        }

        /// <summary>
        /// Returns the newest unused OTP of a type, 1 for mobile and 2 for email as in
        /// MobileVerification; after a resend the highest VerificationId is the new code, and First
        /// throws when no code is pending.
        /// </summary>
        private int Otp(long id, int type) => Db.MobileEmailVerifications.Where(p => p.RegistrationId == id && p.Type == type && !p.IsUsed)
            .OrderByDescending(p => p.VerificationId).First().OTP;

        [Fact]
        public async Task Registration_with_password_verifies_mobile_then_email()
        {
            var user = NewUser();
            // A password registration answers with a redirect to the mobile step, sends the email
            // OTP by mail and sends the mobile OTP by SMS.
            var reply = Read(await Login.AddWebsiteUser(user));
            var id = Data<Registration>(await Login.CheckIfUserExists(user.MobileNumber)).RegistrationID;
            Assert.Equal("/account/verifymobile/" + id, reply.Url);
            Assert.True(Logged("smtp.log", user.Email, "Your OTP is " + Otp(id, 2)));
            Assert.True(Logged("sms.log", user.MobileNumber, "verification OTP is " + Otp(id, 1)));

            // The mobile code leads to the email step; the resend adds a newer email code, which
            // the email step then accepts before sending the user to the profile page.
            Assert.Equal("/account/verifyemail/" + id, Read(await Login.VerifyOtp(id, Otp(id, 1), 1)).Url);
            Assert.True(Read(await Login.ResendOtp(id, 2)).IsSuccess);
            Assert.Equal("/account/userprofile/" + id, Read(await Login.VerifyOtp(id, Otp(id, 2), 2)).Url);
            var stored = Db.Registrations.Find(id);
            Assert.True(stored.IsMobileVerified && stored.IsEmailVerified);
        }

        [Fact]
        public async Task Registration_refuses_a_taken_mobile_and_a_wrong_used_or_expired_otp()
        {
            var user = await Register();
            var id = user.RegistrationID;
            // A second registration with the same mobile is refused, and an unknown number is not
            // found.
            Assert.Equal("Mobile Number already exists.", Read(await Login.AddWebsiteUser(NewUser(mobile: user.MobileNumber))).ErrorMessage);
            Assert.False(Read(await Login.CheckIfUserExists(Unique("0"))).IsSuccess);

            Assert.Equal("The OTP is wrong.", Read(await Login.VerifyOtp(id, 999, 1)).ErrorMessage);
            // A correct code works once; using it again gets the same text as an expired code.
            var otp = Otp(id, 1);
            await Login.VerifyOtp(id, otp, 1);
            Assert.Equal("The OTP has expired or was already used.", Read(await Login.VerifyOtp(id, otp, 1)).ErrorMessage);

            var db = Db;
            // Single also shows that registration leaves exactly one pending email code; that code
            // is backdated a minute and then refused.
            var pending = db.MobileEmailVerifications.Single(p => p.RegistrationId == id && p.Type == 2 && !p.IsUsed);
            pending.ExpiryDate = DateTime.Now.AddMinutes(-1);
            db.SaveChanges();
            Assert.Equal("The OTP has expired or was already used.", Read(await Login.VerifyOtp(id, pending.OTP, 2)).ErrorMessage);
        }

        [Fact]
        public async Task Password_login_redirects_by_user_type_and_verification()
        {
            var vendor = await Register();
            // Login is by mobile and password; this vendor has verified nothing yet and is still
            // logged in, but is redirected to the email step.
            var reply = Read(await Login.UserLogin(vendor.MobileNumber, "secret1"));
            Assert.True(reply.IsSuccess && reply.IsRedirect);
            Assert.Equal("/account/verifyemail/" + vendor.RegistrationID, reply.Url);
            // The Data of the same call is the LoginSession carrying the user's name.
            Assert.Equal(vendor.Name, Data<LoginSession>(await Login.UserLogin(vendor.MobileNumber, "secret1")).Name);

            var admin = await Register(userType: 1);
            // User type 1 is routed to the admin dashboard instead of to a verification step.
            Assert.Equal("/account/admindashboard", Read(await Login.UserLogin(admin.MobileNumber, "secret1")).Url);
            Assert.Equal("Mobile number or password is wrong.", Read(await Login.UserLogin(vendor.MobileNumber, "secret2")).ErrorMessage);
            // A user type of 0 is answered as an unknown user even with the right password.
            var unfinished = await Register(userType: 0);
            Assert.Equal("User not found.", Read(await Login.UserLogin(unfinished.MobileNumber, "secret1")).ErrorMessage);
        }

        [Fact]
        public async Task Otp_login_signs_up_a_new_number_and_finishes_its_profile()
        {
            var mobile = Unique("8");
            // An OTP login for an unknown number creates a registration and one LoginOtps row for
            // it.
            var id = Data<Registration>(await Login.SendOTPForLogin(mobile)).RegistrationID;
            var otp = Db.LoginOtps.Single(p => p.RegistrationId == id).OTP;
            Assert.True(Logged("sms.log", mobile, "Login OTP is " + otp));
            Assert.Equal("OTP sent to your Mobile number.", Read(await Login.ResendOTPForLogin(mobile)).SuccessMessage);
            // Asking again for the same number returns the same registration and keeps the same
            // code, still in a single row.
            Assert.Equal(id, Data<Registration>(await Login.SendOTPForLogin(mobile)).RegistrationID);
            Assert.Equal(otp, Db.LoginOtps.Single(p => p.RegistrationId == id).OTP);

            Assert.Equal("The OTP is wrong.", Read(await Login.VerifyLoginOtp(id, 999)).ErrorMessage);
            // A new account that passes the OTP is sent to the first-time profile form.
            Assert.Equal("/account/UpdateFirstTimeProfile/" + id, Read(await Login.VerifyLoginOtp(id, otp)).Url);

            var email = Unique("first") + "@example.com";
            var userName = Unique("user");
            // The last argument becomes the profile's Url, here the user name, and completing the
            // profile sends the welcome mail.
            var reply = Read(await Login.UserFirstTimeUpdate(id, 2, "First Timer", email, userName, false, userName));
            Assert.Equal("/account/userprofile/" + id, reply.Url);
            Assert.Equal(userName, Db.UserProfile.Single(p => p.RegistrationId == id).Url);
            Assert.True(Logged("smtp.log", email, "Welcome"));

            var other = Data<Registration>(await Login.SendOTPForLogin(Unique("8"))).RegistrationID;
            // A second new account cannot take a user name that is already claimed.
            Assert.Equal("User Name already exists.", Read(await Login.UserFirstTimeUpdate(other, 2, "Other", email, userName, false, "x")).ErrorMessage);
        }

        [Fact]
        public async Task Password_change_and_reset_link()
        {
            var user = await Register();
            var id = user.RegistrationID;
            // ChangePassword is synchronous and checks the current password before it stores the
            // new one.
            Assert.Equal("Old password does not match.", Read(Login.ChangePassword("wrong", "secret2", id)).ErrorMessage);
            Assert.True(Read(Login.ChangePassword("secret1", "secret2", id)).IsSuccess);
            Assert.True(Read(await Login.UserLogin(user.MobileNumber, "secret2")).IsSuccess);

            // A reset by mobile stores one link row and mails its Guid as part of the link.
            Assert.True(Read(Login.ResetPassword(user.MobileNumber)).IsSuccess);
            var link = Db.ResetPasswordLinks.Single(p => p.RegistrationID == id).ResetPasswodID;
            Assert.True(Logged("smtp.log", user.Email, "http://localhost/" + link));
            // The link stays available until SetPassword uses it, and the new password then works
            // for login.
            Assert.True(Login.CheckResetLinkAvailabitity(link));
            Assert.True(Read(Login.SetPassword("secret3", link)).IsSuccess);
            Assert.True(Read(await Login.UserLogin(user.MobileNumber, "secret3")).IsSuccess);
            Assert.False(Login.CheckResetLinkAvailabitity(link));

            // A second reset adds a new unused link; backdating its expiry makes it unavailable
            // without it ever being used.
            Login.ResetPassword(user.MobileNumber);
            var db = Db;
            var expired = db.ResetPasswordLinks.Single(p => p.RegistrationID == id && !p.IsUsed);
            expired.ExpiryDate = DateTime.Now.AddMinutes(-1);
            db.SaveChanges();
            Assert.False(Login.CheckResetLinkAvailabitity(expired.ResetPasswodID));
            // Unknown mobiles and unknown link Guids get the not-found texts.
            Assert.Equal("No Email found.", Read(Login.ResetPassword(Unique("0"))).ErrorMessage);
            Assert.Equal("No Link found.", Read(Login.SetPassword("x", Guid.NewGuid())).ErrorMessage);
        }

        [Fact]
        public async Task Profile_update_with_and_without_tags_then_read_back()
        {
            var user = await Register();
            var id = user.RegistrationID;
            // Tags, city and state are created with unique names, and their ids are read back by
            // name.
            var (tag1, tag2) = ((await app.NewTag()).TagId, (await app.NewTag()).TagId);
            var cityName = Unique("City");
            await app.Service<ICity>().Add(cityName);
            var city = Data<City>(await app.Service<ICity>().CheckIfCityExists(cityName)).CityId;
            var stateName = Unique("State");
            await app.Service<Istate>().Add(stateName);
            var state = Data<State>(await app.Service<Istate>().CheckIfstateExists(stateName)).stateId;

            // Only the user name and the comma-separated tag ids vary between calls; the user name
            // is passed twice.
            Task<string> Update(string userName, string tags) => Login.UpdateProfile("New Name", userName, user.MobileNumber, id, 1, user.Email, "About me",
                "fb", "insta", "tw", "pin", "yt", "site", "banner.jpg", "card.jpg", 10, 20, 1, 0, 1, 0, true, "short", 4, 5, tags, state, city,
                "50000", "a1", "a2", "India", 411001, "me.jpg", userName);
            Assert.Equal("User updated successfully.", Read(await Update(user.UserName, $"{tag1},{tag2}")).SuccessMessage);
            // An empty tag string still succeeds and leaves the earlier mapping in place, so the
            // detail still reads tag1,tag2.
            Assert.True(Read(await Update(user.UserName, "")).IsSuccess);
            var detail = Data<UserDetail>(Login.GetUserDataById(id));
            Assert.Equal($"{tag1},{tag2}", detail.UserTagsMapping);
            Assert.Equal("About me", detail.UserProfile.Description);
            Assert.Equal(city, detail.UserProfile.City);
            Assert.Equal("New Name", Data<Registration>(Login.GetUserById(id)).Name);

            var other = await Register();
            // Taking another user's name is refused, here spelled "Username" rather than the "User
            // Name" of the other checks.
            Assert.Equal("Username already exists.", Read(await Update(other.UserName, "")).ErrorMessage);
            Assert.Equal("User not found.", Read(Login.GetUserById(long.MaxValue)).ErrorMessage);

            var db = Db;
            // ModifiedDate is set to a fixed past day so that the update made by MapFileUrl shows
            // up as a newer date.
            db.Registrations.Find(id).ModifiedDate = new DateTime(2020, 1, 1);
            db.SaveChanges();
            Login.MapFileUrl(id, "pic.jpg");
            Assert.True(Db.Registrations.Find(id).ModifiedDate > new DateTime(2020, 1, 2));
        }

        [Fact]
        public async Task User_administration_lists_edits_and_deletes()
        {
            var vendor = await Register();
            var visitor = await Register(userType: 3);
            var admin = await Register(userType: 1);
            // List holds the vendor but not the admin; the vendor stays among the incomplete
            // profiles and out of ListOfUsers until AddIncompleteDetails is called.
            Assert.Contains(Data<List<Registration>>(await Login.List()), p => p.RegistrationID == vendor.RegistrationID);
            Assert.DoesNotContain(Data<List<Registration>>(await Login.List()), p => p.RegistrationID == admin.RegistrationID);
            Assert.Contains(Data<List<Registration>>(Login.ListOfIncompleteProfile()), p => p.RegistrationID == vendor.RegistrationID);
            Assert.DoesNotContain(Data<List<Registration>>(await Login.ListOfUsers()), p => p.RegistrationID == vendor.RegistrationID);
            Login.AddIncompleteDetails(vendor.RegistrationID, "");
            Assert.Contains(Data<List<Registration>>(await Login.ListOfUsers()), p => p.RegistrationID == vendor.RegistrationID);
            // Item2 of the paged results is a count, and a unique name matches exactly one user.
            Assert.Equal(1, (await Login.GetAllUserProfile(vendor.Name, 1, 10, "", "desc")).Item2);
            Assert.Equal(1, (await Login.GetAllUser(visitor.Name, 1, 10, "", "desc")).Item2);
            // ListOfSubUser is reached through the concrete LoginService and lists the vendor but
            // neither the type 3 user nor the admin.
            var subUsers = Data<List<Registration>>(((LoginService)Login).ListOfSubUser());
            Assert.Contains(subUsers, p => p.RegistrationID == vendor.RegistrationID);
            Assert.DoesNotContain(subUsers, p => p.RegistrationID == visitor.RegistrationID || p.RegistrationID == admin.RegistrationID);

            var edited = NewUser();
            edited.RegistrationID = vendor.RegistrationID;
            // The editor's id is stored as ModifiedBy.
            Assert.True(Read(Login.EditUser(edited, admin.RegistrationID)).IsSuccess);
            var stored = Db.Registrations.Find(vendor.RegistrationID);
            Assert.Equal((edited.Name, edited.MobileNumber, admin.RegistrationID), (stored.Name, stored.MobileNumber, stored.ModifiedBy));
            // Each conflict is tested alone: first a taken user name, then a taken mobile, then an
            // unknown id.
            edited.UserName = visitor.UserName;
            Assert.Equal("User Name already exists.", Read(Login.EditUser(edited, 1)).ErrorMessage);
            edited.UserName = Unique("user");
            edited.MobileNumber = visitor.MobileNumber;
            Assert.Equal("Mobile Number already exists.", Read(Login.EditUser(edited, 1)).ErrorMessage);
            edited.RegistrationID = long.MaxValue;
            Assert.Equal("User not found.", Read(Login.EditUser(edited, 1)).ErrorMessage);

            // DeleteUser takes the acting admin's id first and the deleted user's id second; the
            // user then drops out of List.
            Assert.True(Read(Login.DeleteUser(admin.RegistrationID, vendor.RegistrationID)).IsSuccess);
            Assert.DoesNotContain(Data<List<Registration>>(await Login.List()), p => p.RegistrationID == vendor.RegistrationID);

            var tags = app.Service<ITags>();
            // The tag service also manages users: its list holds the type 3 user, and deleting
            // through it removes that user from both its own paged count and GetAllUser.
            Assert.Contains(Data<List<Registration>>(await tags.UserList()), p => p.RegistrationID == visitor.RegistrationID);
            Assert.Equal(1, (await app.Service<ITags>().GetPaginatedUsers(visitor.Name, 1, 10, "", "desc")).Item2);
            Assert.True(Read(await app.Service<ITags>().DeleteUser(visitor.RegistrationID, 1)).IsSuccess);
            Assert.Equal(0, (await app.Service<ITags>().GetPaginatedUsers(visitor.Name, 1, 10, "", "desc")).Item2);
            Assert.Equal(0, (await Login.GetAllUser(visitor.Name, 1, 10, "", "desc")).Item2);
        }

        [Fact]
        public async Task Invited_user_onboards_with_interest_areas()
        {
            var invited = NewUser();
            // The invitation is sent without a password.
            invited.Password = null;
            Assert.True(Read(await Login.InviteUser(invited)).IsSuccess);
            var id = Data<Registration>(await Login.CheckIfUserExists(invited.MobileNumber)).RegistrationID;
            var link = Db.UserInviteLink.Single(p => p.RegistrationID == id).UserInviteID;
            // The invite Guid checks true only together with its own registration id, and a random
            // Guid checks false.
            Assert.True(await Login.GetClaimsDetailsByGuidRegistrationId(link, id));
            Assert.False(await Login.GetClaimsDetailsByGuidRegistrationId(Guid.NewGuid(), id));
            Assert.Equal("Mobile Number already exists.", Read(await Login.InviteUser(NewUser(mobile: invited.MobileNumber))).ErrorMessage);

            var (tag1, tag2) = ((await app.NewTag()).TagId, (await app.NewTag()).TagId);
            // One tag id given as text completes the profile and marks only that tag as selected
            // among the areas of interest.
            Assert.True(Read(Login.AddIncompleteDetails(id, tag1.ToString())).IsSuccess);
            Assert.True(Db.Registrations.Find(id).IsProfileComplete);
            var areas = Data<List<TablesMappingBindingModel>>(Login.GetAreaOfInterest(id));
            Assert.True(areas.Single(p => p.SecondField == tag1).IsSelected);
            Assert.False(areas.Single(p => p.SecondField == tag2).IsSelected);

            // Adding the same tag twice keeps a single mapping and removing tag1 drops it, so
            // exactly tag2 remains.
            Login.ManageAreaOfInterest(tag2, id, true);
            Login.ManageAreaOfInterest(tag2, id, true);
            Login.ManageAreaOfInterest(tag1, id, false);
            Assert.Equal(new[] { tag2 }, Db.UserTagMapping.Where(p => p.RegistrationId == id).Select(p => p.TagId).ToArray());
            // Completing the details of an unknown id is refused as not found.
            Assert.Equal("User not found.", Read(Login.AddIncompleteDetails(long.MaxValue, "")).ErrorMessage);
        }
    }
}
