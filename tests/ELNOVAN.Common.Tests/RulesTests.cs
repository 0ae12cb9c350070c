/*
 * Covers several business rules in separate tests. These are VAT calculation and rounding, the
 * password policy and confirmation, and role-bit access and role increments. The session expiry of
 * SecurityUser, change tracking, undo and validation on a business object, Zip compression and the
 * postcode resource are also covered. Each test builds its own inputs, so no state is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Management;
using Xunit;

namespace ELNOVAN.Common.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// 123.45 × 7.7% = 9.50565, which rounds to 9.50 with a step of 0.05. The negative amount
        /// gives the mirrored result. With a rounding value of 0 the same VAT comes out as 10.
        /// </summary>
        [Theory]
        [InlineData(100, 8.1, 0.05, 8.10)]
        [InlineData(123.45, 7.7, 0.05, 9.50)]
        [InlineData(-123.45, 7.7, 0.05, -9.50)]
        [InlineData(123.45, 7.7, 0, 10)]
        public void Vat_on_a_net_amount_is_rounded(decimal amount, decimal rate, decimal rounding, decimal vat)
        {
            Assert.Equal(vat, VatHelper.CalculateGrossVat(amount, rate, rounding));
        }

        /// <summary>
        /// 108.10 × 8.1 / 108.1 = 8.10. At 100% half of the gross amount is VAT, so 50 gives 50.
        /// </summary>
        [Theory]
        [InlineData(108.10, 8.1, 8.10)]
        [InlineData(107.70, 7.7, 7.70)]
        [InlineData(50, 100, 50)]
        public void Vat_contained_in_a_gross_amount(decimal amount, decimal rate, decimal vat)
        {
            Assert.Equal(vat, VatHelper.CalculateNetVat(amount, rate, 0.05m));
        }

        /// <summary>
        /// With a rate of 7.7, kind 1 treats 100 as net and kind 2 treats 107.7 as gross, both
        /// giving 7.7. Kind 3 gives no VAT.
        /// </summary>
        [Theory]
        [InlineData(1, 100, 7.7)]
        [InlineData(2, 107.7, 7.7)]
        [InlineData(3, 100, 0)]
        public void Vat_code_kind_chooses_the_calculation(int kind, decimal amount, decimal vat)
        {
            var code = new Mehrwertsteuer { Art = kind, Satz = 7.7m };

            Assert.Equal(vat, VatHelper.CalculateVat(code, amount));
        }

        /// <summary>
        /// 102.775 lies exactly between 102.75 and 102.80 and goes up, while 102.76 goes down.
        /// −0.024 rounds to 0.
        /// </summary>
        [Theory]
        [InlineData(102.76, 102.75)]
        [InlineData(102.775, 102.80)]
        [InlineData(-0.024, 0)]
        public void Vat_rounding_to_five_centimes(decimal amount, decimal rounded)
        {
            Assert.Equal(rounded, VatHelper.RoundVat(amount, 0.05m));
        }

        /// <summary>
        /// "Ab1!" is four characters long. The space and '/' cases differ from the accepted
        /// "abc1234X" in one character. Null is rejected rather than throwing.
        /// </summary>
        [Theory]
        [InlineData("abc1234X", true)]
        [InlineData("abc1234!", true)]
        [InlineData("ABCdef!!", true)]
        [InlineData("abc12345", false)]
        [InlineData("Ab1!", false)]
        [InlineData("abc 234X", false)]
        [InlineData("abc/234X", false)]
        [InlineData(null, false)]
        public void Password_policy(string password, bool expected)
        {
            Assert.Equal(expected, InputCheck.CheckPasswordPolicy(password));
        }

        /// <summary>
        /// The comparison is case-sensitive, and null counts as equal to an empty confirmation.
        /// </summary>
        [Theory]
        [InlineData("Secret1!", "Secret1!", true)]
        [InlineData("Secret1!", "secret1!", false)]
        [InlineData(null, "", true)]
        public void Password_confirmation(string password, string confirmation, bool expected)
        {
            Assert.Equal(expected, InputCheck.CheckPassword(password, confirmation));
        }

        /// <summary>
        /// Access is not a plain rank comparison: Administrator does not grant Agency, yet Agency
        /// grants MandantAdministrator.
        /// </summary>
        [Theory]
        [InlineData(Role.OfficeAdmin | Role.Mandant, Role.OfficeAdmin, true)]
        [InlineData(Role.OfficeAdmin | Role.Mandant, Role.OfficeProfiUser, false)]
        [InlineData(Role.OfficeProfiUser, Role.ProfiUser, true)]
        [InlineData(Role.OfficeProfiUser, Role.Owner, false)]
        [InlineData(Role.Administrator, Role.Agency, false)]
        [InlineData(Role.Agency, Role.MandantAdministrator, true)]
        public void Role_bits_grant_access(Role userRoles, Role needed, bool expected)
        {
            Assert.Equal(expected, RoleCheck.Access((int)userRoles, needed));
            // The overload that also takes Role.Support must agree with the single-role check on
            // every case.
            Assert.Equal(expected, RoleCheck.Access((int)userRoles, Role.Support, needed));
        }

        /// <summary>
        /// Mandant moves up to OfficeSimpleUser and OfficeProfiUser to OfficeAdmin. OfficeAdmin
        /// stays where it is, and SuperAdmin drops to OfficeAdmin.
        /// </summary>
        [Theory]
        [InlineData(Role.Mandant, Role.OfficeSimpleUser)]
        [InlineData(Role.OfficeProfiUser, Role.OfficeAdmin)]
        [InlineData(Role.OfficeAdmin, Role.OfficeAdmin)]
        [InlineData(Role.SuperAdmin, Role.OfficeAdmin)]
        public void Role_increment_is_capped_at_office_admin(Role role, Role next)
        {
            Assert.Equal(next, RoleCheck.IncrementRole(role));
        }

        [Fact]
        public void Security_user_loses_access_when_the_session_ends()
        {
            var user = new SecurityUser(new User { RolesMember = (int)Role.OfficeAdmin }, Guid.NewGuid(), 2024);
            Assert.True(user.CheckAccess(Role.OfficeProfiUser, Role.OfficeAdmin));

            // A SessionEnd in the past denies access even for the exact role the user holds.
            user.SessionEnd = DateTime.Now.AddMinutes(-1);
            Assert.False(user.CheckAccess(Role.OfficeAdmin));
        }

        [Fact]
        public void Business_object_undoes_its_changes()
        {
            var office = new Office { OfficeNumber = 5, Description = "Treuhand Bern" };
            // ResetChanges makes the current values the baseline that UndoAllChanges returns to.
            office.ResetChanges();

            office.Description = "Treuhand Biel";
            office.OfficeNumber = 7;
            office.Description = "Treuhand Thun";
            Assert.True(office.HasChanges);
            // Description changed twice, yet undo must go back to the baseline "Treuhand Bern",
            // not to "Treuhand Biel" in between.
            office.UndoAllChanges();

            Assert.Equal("Treuhand Bern", office.Description);
            Assert.Equal(5, office.OfficeNumber);
        }

        [Fact]
        public void Business_object_validation_gives_the_resource_message()
        {
            // Office number 1000 and a 101-character description both break rules. The errors come
            // back as resource keys.
            var office = new Office { OfficeNumber = 1000, Description = new string('x', 101) };

            var errors = office.Validate();

            Assert.True(office.HasErrors);
            Assert.Equal(new[] { "ErrorOfficeNumber" }, errors["OfficeNumber"]);
            Assert.Equal(new[] { "ErrorMaxLength100" }, errors["Description"]);
            // GetErrors must report the same keys that Validate returned.
            Assert.Equal(new[] { "ErrorOfficeNumber" }, office.GetErrors("OfficeNumber").Cast<string>());
        }

        [Fact]
        public void Zip_round_trip_of_text_and_lists()
        {
            // The 5000 repeated letters make the text compressible, and the umlauts check that the
            // round trip keeps non-ASCII text.
            var text = "Grüezi mitenand; Buchung 4210 an 1020 " + new string('a', 5000);
            var list = new List<string> { "4210", "Gemeinde Köniz", string.Empty };

            var compressed = Zip.CompressString(text);

            Assert.True(compressed.Length < text.Length);
            Assert.Equal(text, Zip.DecompressString(compressed));
            Assert.Equal(list, Zip.DecompressList<string>(Zip.CompressList(list)));

            // After the length, the ZLIB stream a server expects: header, deflate data, Adler-32 of the text.
            var bytes = Convert.FromBase64String(Zip.CompressString("Wikipedia"));
            // The first four bytes hold the length. 0x78 0x9C is the ZLIB header for default
            // compression.
            Assert.Equal(new byte[] { 0x78, 0x9C }, bytes.Skip(4).Take(2));
            Assert.Equal(new byte[] { 0x11, 0xE6, 0x03, 0x98 }, bytes.Skip(bytes.Length - 4));
        }

        [Fact]
        public void Postcode_list_comes_from_the_resource()
        {
            var cities = ZipCodeHelper.GetZipCodeCities();

            Assert.Contains(cities, c => c.ZipCode == 3000 && c.City == "Bern");
            Assert.Contains(cities, c => c.ZipCode == 8000 && c.City == "Zürich");
        }
    }
}
