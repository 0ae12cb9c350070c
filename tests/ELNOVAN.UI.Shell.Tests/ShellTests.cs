/*
 * Checks the shell's view models and commands: how the TAN is sent, the HTML licence overview, the
 * login that fills the session cache, and the TAN confirmation that moves a client administrator
 * to an office. It also covers the welcome page's saved choice and the remembered login. The tests
 * share static state in SecurityUserCache.Current, FakeManagement's users and Settings.Default,
 * and xUnit runs the tests of one class one after another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Shell;
using ELNOVAN.UI.Shell.Commands;
using ELNOVAN.UI.Shell.Localization;
using ELNOVAN.UI.Shell.Properties;
using ELNOVAN.UI.Shell.ViewModels;
using Xunit;

namespace ELNOVAN.UI.Shell.Tests
{
    public class ShellTests
    {
        [Theory]
        [InlineData(TanSendingMethod.Sms, "079", "a@b.ch", true, false)]
        [InlineData(TanSendingMethod.Email, "079", "a@b.ch", false, true)]
        [InlineData(TanSendingMethod.Email, "079", null, true, false)]
        [InlineData(TanSendingMethod.Sms, "", "a@b.ch", false, true)]
        [InlineData(TanSendingMethod.Sms, null, "", false, false)]
        public void TanGoesByThePreferredMethodElseByWhatTheUserCanReceive(TanSendingMethod preferred, string mobile, string eMail, bool bySms, bool byMail)
        {
            var viewModel = new TanLoginDialogViewModel(null);

            // SMS is preferred and a mobile exists, so SMS is used; Email is preferred with no
            // address but a mobile, so it falls back to SMS. An empty mobile with SMS preferred
            // falls back to mail, and with neither contact neither method is chosen.
            TanLoginDialogViewModel.SetTanSendingMethod(viewModel, preferred, new User { Mobile = mobile, EMail = eMail });

            Assert.Equal(bySms, viewModel.SendTanBySms);
            Assert.Equal(byMail, viewModel.SendTanByMail);
        }

        [Fact]
        public void LicenceOverviewListsLicensedModulesThenTheRest()
        {
            SecurityUserCache.Current = new SecurityUser(new User(), Guid.Empty, 2024);
            var settings = new List<UserSetting>
            {
                new UserSetting { Key = nameof(UserLicenseType.LicenseEBanking), Value = "True" },
                new UserSetting { Key = nameof(UserLicenseType.LicenseCash), Value = "False" },
                new UserSetting { Key = nameof(UserLicenseType.LicenseEInventar), Value = "yes" },
            };

            // Only "True" grants a licence; "False" and "yes" both count as not licensed.
            string overview = LicenseCommand.GetLicenseOverview(settings);

            string[] parts = overview.Split(new[] { ShellLocalization.LicenseDialogNotLicensedFor }, StringSplitOptions.None);
            Assert.StartsWith(ShellLocalization.LicenseDialogLicensedFor, overview);
            Assert.Equal(2, parts.Length);
            Assert.Equal(1, Regex.Matches(parts[0], "<li>").Count);
            // Every other licence type appears under not licensed, including those without a
            // setting: one item per enum value, minus the one that is licensed.
            Assert.Equal(Enum.GetValues(typeof(UserLicenseType)).Length - 1, Regex.Matches(parts[1], "<li>").Count);
        }

        [Fact]
        public void LicenceOverviewWithoutLicenceHasNoLicensedSection()
        {
            SecurityUserCache.Current = new SecurityUser(new User(), Guid.Empty, 2024);

            string overview = LicenseCommand.GetLicenseOverview(new List<UserSetting>());

            Assert.StartsWith(ShellLocalization.LicenseDialogNotLicensedFor, overview);
            Assert.Equal(Enum.GetValues(typeof(UserLicenseType)).Length, Regex.Matches(overview, "<li>").Count);
        }

        [Fact]
        public void LoginFillsTheSessionWithTheUsersClientOfficeAndAccountCount()
        {
            var mandant = new Mandant { MandantID = Guid.NewGuid() };
            var office = new Office { OfficeID = Guid.NewGuid() };
            var user = new SecurityUser(new User { RolesMember = (int)Role.MANDANTADMINISTRATOR, OfficeID = office.OfficeID }, mandant.MandantID, 2023);
            // The user name and password are the pair FakeManagement accepts; the session's client
            // and office come from the user's client id and OfficeID.
            var viewModel = new LoginViewModel(new FakeManagement { User = user, Mandant = mandant, Office = office }) { Username = "muster", Password = "geheim" };
            bool closed = false;
            viewModel.LoginCommand.CloseAction = () => closed = true;

            var work = new DoWorkEventArgs(null);
            // The background work and its completion step are called in turn on the test thread,
            // and the completion gets the work's result with no error and not cancelled.
            viewModel.LoginCommand.ExecuteAsync(null, work);
            viewModel.LoginCommand.ExecuteAsyncCompleted(null, new RunWorkerCompletedEventArgs(work.Result, null, false));

            Assert.Same(user, SecurityUserCache.Current);
            Assert.Same(mandant, SecurityUserCache.Current.CurrentMandant);
            Assert.Equal(2023, SecurityUserCache.Current.CurrentYear);
            Assert.Same(office, SecurityUserCache.Current.Office);
            // 42 is the fixed count from FakeAccounting.
            Assert.Equal(42, SecurityUserCache.Current.AccountCount);
            Assert.True(closed);
        }

        [Fact]
        public void TanConfirmationMovesAClientAdministratorToTheChosenOfficeAndGoesOn()
        {
            var office = new Office { OfficeID = Guid.NewGuid() };
            SecurityUserCache.Current = new SecurityUser(new User { RolesMember = (int)Role.MANDANTADMINISTRATOR }, Guid.Empty, 2024);
            // GetUser returns this stored user, whose password the saved user is expected to carry
            // as PasswordConfirmation.
            FakeManagement.StoredUser = new User { Password = "alt" };
            bool confirmed = false;
            // "123456" is the TAN the fake accepts, and the callback records that the dialog went
            // on.
            var viewModel = new TanLoginDialogViewModel(() => confirmed = true) { TanNumber = "123456", SelectedOffice = office };

            var work = new DoWorkEventArgs(null);
            viewModel.ConfirmTanCommand.ExecuteAsync(null, work);
            viewModel.ConfirmTanCommand.ExecuteAsyncCompleted(null, new RunWorkerCompletedEventArgs(work.Result, null, false));

            Assert.Equal(office.OfficeID, FakeManagement.SavedUser.OfficeID);
            Assert.Equal("alt", FakeManagement.SavedUser.PasswordConfirmation);
            Assert.Same(office, SecurityUserCache.Current.Office);
            Assert.True(confirmed);
        }

        [Fact]
        public async System.Threading.Tasks.Task WelcomePageStoresWhetherTheUserWantsItAgain()
        {
            var user = new User();
            var viewModel = new ShowWelcomeDialogViewModel(user, new FakeManagement()) { ShowWelcomeScreenAgain = false };

            await viewModel.NextAsync();

            // The view model saves the same user object, with the welcome flag as it was set.
            Assert.Same(user, FakeManagement.SavedUser);
            Assert.False(FakeManagement.SavedUser.ShowWelcomeScreenAgain);
        }

        [Fact]
        public void LoginStartsWithTheRememberedUserAndPassword()
        {
            Settings.Default.UserName = "muster";
            // The remembered password is kept encrypted with CryptoHelper, and the view model
            // shows it decrypted and ticks SavePassword; these settings stay changed for the rest
            // of the run.
            Settings.Default.Password = CryptoHelper.EncryptText("geheim");

            var viewModel = new LoginViewModel(null);

            Assert.Equal("muster", viewModel.Username);
            Assert.Equal("geheim", viewModel.Password);
            Assert.True(viewModel.SavePassword);
        }
    }
}
