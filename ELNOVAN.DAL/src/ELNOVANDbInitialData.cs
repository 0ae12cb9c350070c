/*
 * Fills the database with starting data and keeps the stored application version in step with the
 * running assembly. Seed first calls UpdateVersion, then writes offices, one Admin user per stored
 * office plus a SuperAdmin in the test office, license settings per user, and two currencies,
 * saving after each group. Later groups read earlier ones back from the database rather than from
 * the in-memory lists, so the order of the saves matters: users need saved offices, and settings
 * need saved users. Offices, users and currencies share one creator name and one timestamp taken
 * at the start of Seed.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Helper;

namespace ELNOVAN.DAL
{
	/// <summary>
	/// Holds no state; every member is static and works only through the ELNOVANDbContext passed in
	/// or, for the parameterless UpdateVersion, one it creates itself.
	/// </summary>
	public static class ELNOVANDbInitialData
	{
		/// <summary>
		/// Always adds rows and never checks for existing ones, so every call inserts the full set
		/// of offices, users, settings and currencies again; only UpdateVersion compares with what
		/// is already stored.
		/// </summary>
		public static void Seed(ELNOVANDbContext context)
		{
            // Runs before any seeding and saves on its own, so the AppVersion row is written or
            // corrected even if a later step in Seed throws.
            UpdateVersion(context);
            // Recorded as CreateUser on offices, users and currencies.
            var createUser = "SuperAdmin";
            // Read once so that every office, user and currency seeded in this call carries the
            // same CreateTS.
            DateTime now = DateTime.Now;
            #region Offices
            // OfficeID values are fixed GUIDs rather than Guid.NewGuid, so they are the same in
            // every database this seeds; the last entry, office 999, carries the GUID that
            // testOfficeID repeats below. The order of this list has no effect on later steps,
            // which read the offices back from the database.
            var offices = new List<Office>
			{
			    new Office() {OfficeID = Guid.Parse("{AF0E072B-0996-4FC8-9E8D-C1B70165C54C}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 101, Description = "Musterbüro 101"},
			    new Office() {OfficeID = Guid.Parse("{6F8C3A69-AFB0-42BD-8174-87984342CBFB}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 102, Description = "Musterbüro 102"},
			    new Office() {OfficeID = Guid.Parse("{A2743DE4-D021-4B98-AD0B-51A19ACB4F8F}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 103, Description = "Musterbüro 103"},
			    new Office() {OfficeID = Guid.Parse("{E951B483-0025-409E-919F-192A7D49779C}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 104, Description = "Musterbüro 104"},
			    new Office() {OfficeID = Guid.Parse("{C3A67F33-AE7C-43B5-9658-3F1836CDFCB6}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 105, Description = "Musterbüro 105"},
			    new Office() {OfficeID = Guid.Parse("{875C0F97-47CD-41DC-A065-727A53E28B48}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 110, Description = "Musterbüro 110"},
			    new Office() {OfficeID = Guid.Parse("{EE20E610-B8DB-4117-8046-B8E324DF5171}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 111, Description = "Musterbüro 111"},
                new Office() {OfficeID = Guid.Parse("{6708ADB4-0864-4734-82D7-4890570B0C87}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 405, Description = "Musterbüro 405"},
                new Office() {OfficeID = Guid.Parse("{A783FC21-A7A2-44BF-9594-886E7FD06BA0}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 113, Description = "Musterbüro 113"},
			    new Office() {OfficeID = Guid.Parse("{621CC8D9-D93F-4C93-916C-17AD91E54201}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 117, Description = "Musterbüro 117"},
			    new Office() {OfficeID = Guid.Parse("{34BA325E-4BAE-495A-A99B-9C8483FAD7B1}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 121, Description = "Musterbüro 121"},
			    new Office() {OfficeID = Guid.Parse("{8CE98348-359D-4995-9D7F-B85CED482FA3}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 201, Description = "Musterbüro 201"},
                new Office() {OfficeID = Guid.Parse("{991F1568-A597-493D-A092-719887A66E70}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 202, Description = "Musterbüro 202"},
			    new Office() {OfficeID = Guid.Parse("{7EC3379E-9894-4059-883A-D6D77DCD5EDE}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 203, Description = "Musterbüro 203"},
			    new Office() {OfficeID = Guid.Parse("{E7F27E42-F0B2-49CE-93ED-61D971761CFC}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 204, Description = "Musterbüro 204"},
			    new Office() {OfficeID = Guid.Parse("{7AA6F799-17E8-42EE-9A25-035A2A829B1C}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 205, Description = "Musterbüro 205"},
			    new Office() {OfficeID = Guid.Parse("{0D084155-A59D-42B2-894E-2627CEA2671D}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 206, Description = "Musterbüro 206"},
			    new Office() {OfficeID = Guid.Parse("{4F27C8D9-33D8-4708-927F-56D371B272D1}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 207, Description = "Musterbüro 207"},
			    new Office() {OfficeID = Guid.Parse("{F5BFC070-2FFF-48F5-B9BA-EEBB20C068EF}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 336, Description = "Musterbüro 336"},
                new Office() {OfficeID = Guid.Parse("{651CC633-A0E9-4643-93E7-343A251F3D42}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 338, Description = "Musterbüro 338"},
			    new Office() {OfficeID = Guid.Parse("{181F47CC-0258-4FF5-9EE7-D3AD6AEF929C}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 340, Description = "Musterbüro 340"},
			    new Office() {OfficeID = Guid.Parse("{120D434C-F048-49B3-9BE7-FD7A7C9E290C}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 342, Description = "Musterbüro 342"},
			    new Office() {OfficeID = Guid.Parse("{548349C7-F6EC-48FA-B453-564F261488C4}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 362, Description = "Musterbüro 362"},
			    new Office() {OfficeID = Guid.Parse("{6423B5A2-6FC0-46DD-BF2E-0094C4D09866}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 401, Description = "Musterbüro 401"},
			    new Office() {OfficeID = Guid.Parse("{9351B0F6-371A-44EB-8FFB-97EC3305407E}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 402, Description = "Musterbüro 402"},
			    new Office() {OfficeID = Guid.Parse("{FAC05108-8499-4392-B198-AE490E087BBD}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 403, Description = "Musterbüro 403"},
			    new Office() {OfficeID = Guid.Parse("{3AE6D7CC-3551-4586-9D24-DFC0BC231B19}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 404, Description = "Musterbüro 404"},
			    new Office() {OfficeID = Guid.Parse("{B0924B71-02D7-44A5-8C1F-D44024715777}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 801, Description = "Musterbüro 801"},
			    new Office() {OfficeID = Guid.Parse("{6133BB21-5ADD-4283-B4DD-B86207F4D161}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 802, Description = "Musterbüro 802"},
			    new Office() {OfficeID = Guid.Parse("{4727EEBD-3EEB-4DA5-9A6F-FE1EE48B2670}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 803, Description = "Musterbüro 803"},
			    new Office() {OfficeID = Guid.Parse("{1A8D0BA0-BE7C-416B-803C-9764615D387C}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 804, Description = "Musterbüro 804"},
			    new Office() {OfficeID = Guid.Parse("{8B8EFE04-A449-44AB-851A-FE033A683A35}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 806, Description = "Musterbüro 806"},
			    new Office() {OfficeID = Guid.Parse("{6E8BDA3C-63E8-480D-9502-A356930C7EE4}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 807, Description = "Musterbüro 807"},
			    new Office() {OfficeID = Guid.Parse("{900479B8-66B1-4B2E-8A4F-772E689CF1E1}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 809, Description = "Musterbüro 809"},
			    new Office() {OfficeID = Guid.Parse("{8F3AAFA5-2D08-4D20-B5E1-34F877AA3A95}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 810, Description = "Musterbüro 810"},
			    new Office() {OfficeID = Guid.Parse("{DB639C74-AE19-4A7C-B134-FC7AC0BBA4EE}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 811, Description = "Musterbüro 811"},
			    new Office() {OfficeID = Guid.Parse("{372BEEA8-A507-45C3-ACAB-9FEDDD3D5611}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 812, Description = "Musterbüro 812"},
			    new Office() {OfficeID = Guid.Parse("{EE9D5FFD-5C18-48AC-80DE-443B8C4263A0}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 813, Description = "Musterbüro 813"},
			    new Office() {OfficeID = Guid.Parse("{FC481608-68B8-4445-B475-FF1CDAC0C9D0}"), CreateUser = createUser, CreateTS = now, OfficeNumber = 999, Description = "Test Treuhandstelle"},
			};
			// Only queues the offices in the context; nothing reaches the database until the
			// SaveChanges that follows.
			offices.ForEach(s => context.Offices.Add(s));
			// Must come before the user loop, because that loop enumerates context.Offices, which
			// queries the database and does not return entities that have only been added to the
			// context.
			context.SaveChanges();
			#endregion Offices

			#region Users
            // Same GUID as office 999, the test office; the SuperAdmin is placed there, and the
            // license rule further down treats Admin or TAM users of this office separately.
            var testOfficeID = Guid.Parse("{FC481608-68B8-4445-B475-FF1CDAC0C9D0}");

			// Starts with the single SuperAdmin, who belongs to the test office and has no
			// KundenNr; the per-office admins are appended in the loop below. Passwords are stored
			// only as the output of Crypto.ComputeHash, never as the plain text.
			var users = new List<User>
			{
				new User { UserID = Guid.NewGuid(), OfficeID = testOfficeID, CreateTS = now, RolesMember = (int)Role.SuperAdmin, UserName = "TestSuperAdmin", Password = Crypto.ComputeHash("<SUPERADMIN_PASSWORD>"), FirstName = "Super", LastName = "Admin", Adresse="Musterstrasse 1", Plz=8400, Ort="Winterthur", AgbAcceptedOn = DateTime.Now, CreateUser = createUser, EMail = "support@software.example" }
			};
            // Any exception from building or saving the users is caught and dropped, so Seed still
            // goes on to the settings and currencies; if the save failed, the settings loop then
            // works on whichever users the database already holds.
            try
            {
                // Enumerates the saved offices from the database in the order the query returns
                // them and builds one Admin user per office; the users go into the local list
                // only, and are added to the context after the loop ends.
                foreach (var office in context.Offices)
                {
                    // Every branch of the switch below, default included, overwrites all four of
                    // these, so these initial values are never what ends up on a user.
                    string email = string.Empty;
                    string address = string.Empty;
                    int plz = 0;
                    string ort = string.Empty;
                    // Maps the office number to a contact email and postal address for its admin
                    // user. A number without a case, for example an office added to the list above
                    // without a matching branch here, falls to default and gets the support
                    // contact in Winterthur; office 807 is given that same contact through its own
                    // case.
                    switch (office.OfficeNumber)
                    {
                        case 101:
                            email = "office101@buero.example";
                            address = "Beispielweg 101";
                            plz = 3052;
                            ort = "Zollikofen";
                            break;
                        case 102:
                            email = "office102@buero.example";
                            address = "Beispielweg 102";
                            plz = 3110;
                            ort = "Münsingen";
                            break;
                        case 103:
                            email = "office103@buero.example";
                            address = "Beispielweg 103";
                            plz = 3702;
                            ort = "Hondrich";
                            break;
                        case 104:
                            email = "office104@buero.example";
                            address = "Beispielweg 104";
                            plz = 3552;
                            ort = "Bärau";
                            break;
                        case 105:
                            email = "office105@buero.example";
                            address = "Beispielweg 105";
                            plz = 5102;
                            ort = "Rupperswil";
                            break;
                        case 110:
                            email = "office110@buero.example";
                            address = "Beispielweg 110";
                            plz = 8570;
                            ort = "Weinfelden";
                            break;
                        case 111:
                            email = "office111@buero.example";
                            address = "Beispielweg 111";
                            plz = 4900;
                            ort = "Langenthal";
                            break;
                        case 113:
                            email = "office113@buero.example";
                            address = "Beispielweg 113";
                            plz = 8600;
                            ort = "Dübendorf";
                            break;
                        case 117:
                            email = "office117@buero.example";
                            address = "Beispielweg 117";
                            plz = 6418;
                            ort = "Rothenthurm";
                            break;
                        case 121:
                            email = "office121@buero.example";
                            address = "Beispielweg 121";
                            plz = 5201;
                            ort = "Brugg AG";
                            break;
                        case 201:
                            email = "office201@buero.example";
                            address = "Beispielweg 201";
                            plz = 1001;
                            ort = "Lausanne";
                            break;
                        case 202:
                            email = "office202@buero.example";
                            address = "Beispielweg 202";
                            plz = 1217;
                            ort = "Meyrin";
                            break;
                        case 203:
                            email = "office203@buero.example";
                            address = "Beispielweg 203";
                            plz = 2053;
                            ort = "Cernier";
                            break;
                        case 204:
                            email = "office204@buero.example";
                            address = "Beispielweg 204";
                            plz = 1725;
                            ort = "Posieux";
                            break;
                        case 205:
                            email = "office205@buero.example";
                            address = "Musterstrasse 1";
                            plz = 8404;
                            ort = "Winterthur";
                            break;
                        case 206:
                            email = "office206@buero.example";
                            address = "Beispielweg 206";
                            plz = 2732;
                            ort = "Loveresse";
                            break;
                        case 207:
                            email = "office207@buero.example";
                            address = "Beispielweg 207";
                            plz = 2852;
                            ort = "Courtételle";
                            break;
                        case 336:
                            email = "office336@buero.example";
                            address = "Beispielweg 336";
                            plz = 3232;
                            ort = "Ins";
                            break;
                        case 338:
                            email = "office338@buero.example";
                            address = "Beispielweg 338";
                            plz = 6210;
                            ort = "Sursee";
                            break;
                        case 340:
                            email = "office340@buero.example";
                            address = "Beispielweg 340";
                            plz = 6468;
                            ort = "Attighausen";
                            break;
                        case 342:
                            email = "office340@buero.example";
                            address = "Beispielweg 340";
                            plz = 6468;
                            ort = "Attighausen";
                            break;
                        case 362:
                            email = "office362@buero.example";
                            address = "Beispielweg 362";
                            plz = 8750;
                            ort = "Glarus";
                            break;
                        case 401:
                            email = "office401@buero.example";
                            address = "Beispielweg 401";
                            plz = 7408;
                            ort = "Cazis";
                            break;
                        case 402:
                            email = "office402@buero.example";
                            address = "Beispielweg 402";
                            plz = 4533;
                            ort = "Riedholz";
                            break;
                        case 403:
                            email = "office403@buero.example";
                            address = "Beispielweg 403";
                            plz = 6289;
                            ort = "Hämikon";
                            break;
                        case 404:
                            email = "office404@buero.example";
                            address = "Beispielweg 404";
                            plz = 6210;
                            ort = "Sursee";
                            break;
                        case 405:
                            email = "office405@buero.example";
                            address = "Beispielweg 405";
                            plz = 9465;
                            ort = "Salez";
                            break;
                        case 801:
                            email = "office801@buero.example";
                            address = "Beispielweg 801";
                            plz = 4323;
                            ort = "Wallbach";
                            break;
                        case 802:
                            email = "office802@buero.example";
                            address = "Beispielweg 802";
                            plz = 9104;
                            ort = "Waldstatt AR";
                            break;
                        case 803:
                            email = "office803@buero.example";
                            address = "Beispielweg 803";
                            plz = 1763;
                            ort = "Granges-Paccot";
                            break;
                        case 804:
                            email = "office804@buero.example";
                            address = "Beispielweg 804";
                            plz = 8750;
                            ort = "Glarus";
                            break;
                        case 806:
                            email = "office806@buero.example";
                            address = "Beispielweg 806";
                            plz = 7430;
                            ort = "Thusis";
                            break;
                        case 807:
                            email = "support@software.example";
                            address = "Musterstrasse 1";
                            plz = 8404;
                            ort = "Winterthur";
                            break;
                        case 809:
                            email = "office809@buero.example";
                            address = "Beispielweg 809";
                            plz = 9470;
                            ort = "Buchs SG";
                            break;
                        case 810:
                            email = "office810@buero.example";
                            address = "Beispielweg 810";
                            plz = 4500;
                            ort = "Solothurn";
                            break;
                        case 811:
                            email = "office811@buero.example";
                            address = "Beispielweg 811";
                            plz = 1081;
                            ort = "Montpreveyres";
                            break;
                        case 812:
                            email = "office812@buero.example";
                            address = "Beispielweg 812";
                            plz = 1880;
                            ort = "Bex";
                            break;
                        case 813:
                            email = "office813@buero.example";
                            address = "Beispielweg 813";
                            plz = 8497;
                            ort = "Fischenthal";
                            break;
                        case 999:
                            email = "office999@buero.example";
                            address = "Beispielweg 999";
                            plz = 8315;
                            ort = "Lindau";
                            break;
                        // Reached only for office numbers that have no case above; gives the
                        // support email and the Musterstrasse 1 address in Winterthur.
                        default:
                            email = "support@software.example";
                            address = "Musterstrasse 1";
                            plz = 8404;
                            ort = "Winterthur";
                            break;
                    }
                    // User name and KundenNr both come from the office number and LastName from
                    // the office description; for office 101 this gives UserName Admin101,
                    // KundenNr 101, LastName Musterbüro 101 and the Zollikofen address chosen
                    // above.
                    users.Add(new User
                    {
                        UserID = Guid.NewGuid(),
                        OfficeID = office.OfficeID,
                        CreateTS = now,
                        RolesMember = (int)(Role.Admin),
                        UserName = "Admin" + office.OfficeNumber.ToString(),
                        Password = Crypto.ComputeHash("<ADMIN_PASSWORD>"),
                        KundenNr = office.OfficeNumber.ToString(),
                        FirstName = "Admin",
                        LastName = office.Description,
                        Adresse = address,
                        Plz = plz,
                        Ort = ort,
                        CreateUser = createUser, 
                        EMail = email
                    });
                }

                // Adds the SuperAdmin and every office admin together and writes them in one
                // SaveChanges, which Entity Framework runs in a single transaction, so a failure
                // there stores none of them.
                users.ForEach(s => context.Users.Add(s));
                context.SaveChanges();
            }
            catch (Exception) { }

            #endregion Users
            #region UserSettings

            // Reads the users back from the database, so this also covers any users that were
            // stored before Seed ran, and adds license settings per user and per license type.
            foreach (var user in context.Users)
            {
	            // Enum.GetValues yields each defined UserLicenseType value once, boxed as object,
	            // which is why each use below casts it back to UserLicenseType.
	            foreach (var lizence in Enum.GetValues(typeof(UserLicenseType)))
	            {
		            // Because && binds tighter than ||, this reads as four alternatives: any
		            // SuperAdmin; an Admin or TAM user of the test office; an Admin or TAM user
		            // for the DataManagement license; and, with no role check at all, the Reports
		            // license for every user. What counts as a match for the listed roles is
		            // decided by RoleCheck.Access.
		            if (RoleCheck.Access(user.RolesMember, Role.SuperAdmin) || //Jeder SuperAdmin
                        RoleCheck.Access(user.RolesMember, Role.Admin, Role.TAM) && user.OfficeID == testOfficeID || //TreuhandAdmin sollte nur von der Testbuchhaltung administriert werden können, damit es keine Exceptions gibt.
			            RoleCheck.Access(user.RolesMember, Role.Admin, Role.TAM) && (UserLicenseType)lizence == UserLicenseType.DataManagement || (UserLicenseType)lizence == UserLicenseType.Reports) //Wenn TAM, müssen die User mind 2 Lizenzen haben
		            {
			            // Key is the enum member name and Value the text True, as produced by
			            // bool.ToString; a user who qualifies for several license types gets one
			            // UserSetting row per type.
			            context.UserSettings.Add(new UserSetting
				            { UserSettingID = Guid.NewGuid(), Key = ((UserLicenseType)lizence).ToString(), Value = true.ToString(), UserID = user.UserID });
                    }
	            }
            }
            // One save for all settings, made only after the enumeration of context.Users has
            // finished.
            context.SaveChanges();

            #endregion UserSettings
            #region Waehrungen

            // Seeds two currencies, CHF and EUR, each with its display symbol and German name,
            // using the same creator and timestamp as the other seeded rows.
            context.Waehrungs.Add(new Waehrung { WaehrungsCode = "CHF", Zeichen = "Fr.", CreateTS = now, CreateUser = createUser, Bezeichnung = "Schweizer Franken" });
            context.Waehrungs.Add(new Waehrung { WaehrungsCode = "EUR", Zeichen = "€", CreateTS = now, CreateUser = createUser, Bezeichnung = "Euro" });
            // Separate save, so the currencies are written even if the settings step before it has
            // already been stored.
            context.SaveChanges();
            #endregion Waehrungen

		}

        /// <summary>
        /// Keeps the stored version string in step with the assembly that contains this code:
        /// inserts an AppVersion row when none exists, updates the first row when its text differs,
        /// and does nothing, not even a save, when they already match.
        /// </summary>
        public static void UpdateVersion(ELNOVANDbContext context)
        {
            // GetExecutingAssembly is the assembly holding this class; Version.ToString gives all
            // four parts, for example 1.4.0.0.
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Only the first row the query returns is considered; any further AppVersion rows are
            // left untouched.
            var dbVersion = context.AppVersion.FirstOrDefault();
            // Empty table: a new row with the current version is added and saved at once.
            if (dbVersion == null)
            {
                var appVersion = new AppVersion();
                appVersion.Version = version;
                context.AppVersion.Add(appVersion);
                context.SaveChanges();
            }
            else
            {
                if (dbVersion.Version != version)
                {
                    dbVersion.Version = version;
                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Overload for callers without a context; it builds a new ELNOVANDbContext with its
        /// default constructor and passes it to the method above.
        /// </summary>
        public static void UpdateVersion()
        {
            UpdateVersion(new ELNOVANDbContext());
        }
    }
}
