/*
 * Exercises two management commands with the dialog service replaced by a RealProxy, so every
 * IDialogService call made during a command is recorded and answered without any window appearing.
 * Each test sets an administrator user and mandant 7 in SecurityUserCache. It then builds a
 * ManagementViewModel on a Unity container that holds a singleton busy view model, and executes
 * one command against its active mandant list. The WinBiz test answers the import dialog through a
 * handler that accepts the first showing and refuses every later one. The cash test hands the file
 * dialog a database path that was never created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.DialogService.WinBizImportDialog;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands.Mandants;
using ELNOVAN.UI.Management.ViewModels;
using Unity;
using Xunit;

namespace ELNOVAN.UI.Management.Tests
{
    /// <summary>
    /// The WinBiz import: the import orders start as stored (42 without a setting), the parts chosen in the dialog
    /// become the bits 1 to 6, and a part chosen without the part it needs shows the dialog again.
    /// </summary>
    [Collection("report data")]
    public class WinBizImportTests
    {
        /// <summary>
        /// KontenplanAktivInaktiv alone gives 4 and adds 4 to Kontenplan's 2 to make 6, so the
        /// order value is the sum of the chosen parts' bits. 72 is 8 + 64. An expected dialog count
        /// of 2 means the choice lacked a needed part, so the dialog came back once and was
        /// refused.
        /// </summary>
        [Theory]
        [InlineData(new[] { WinBizImportExportItemType.Kontenplan, WinBizImportExportItemType.KontenplanAktivInaktiv }, 6, 1)]
        [InlineData(new[] { WinBizImportExportItemType.KontenplanAktivInaktiv }, 4, 2)]
        [InlineData(new[] { WinBizImportExportItemType.Kostenkontenplan, WinBizImportExportItemType.MehrwertsteuerAktivInaktiv }, 72, 2)]
        public async Task ImportOrders_AreTheChosenPartsAndNeedTheirParentPart(WinBizImportExportItemType[] chosen, int expectedOrders, int expectedDialogs)
        {
            // The user has no UserSettings, so the import orders begin from the value used when no
            // setting is stored.
            SecurityUserCache.Current = new SecurityUser(new User { RolesMember = (int)Role.Administrator, UserSettings = new List<UserSetting>() }, Guid.Empty, 2024);
            SecurityUserCache.Current.CurrentMandant = new Mandant { MandantNumber = 7 };
            var container = new UnityContainer();
            container.RegisterSingleton<IBusyContentViewModel, BusyContentViewModel>();
            var list = new ManagementViewModel(container).MandantOverviewListViewModel.ActiveMandantOverviewListViewModel;
            var dialogs = new DialogProxy();
            var offered = new List<WinBizImportExportItemType>();
            dialogs.OnWinBizImport = vm =>
            {
                // The post-increment reads 0 only on the first showing, so only that call picks
                // parts; each later showing is still counted and is answered false.
                if (dialogs.WinBizDialogs++ > 0)
                {
                    return false;
                }
                // Captures the parts preselected when the dialog opens, before this handler
                // changes them; the assertion on "1 3 5" checks these.
                offered.AddRange(vm.ImportExportItems.Where(i => i.IsChecked).Select(i => i.Type));
                // Clears every preselection and checks exactly the chosen types, so the command
                // sees only the test's choice.
                vm.ImportExportItems.ToList().ForEach(i => i.IsChecked = chosen.Contains(i.Type));
                return true;
            };
            // The transparent proxy implements IDialogService and routes every method call into
            // DialogProxy.Invoke.
            DialogService.Current = (IDialogService)dialogs.GetTransparentProxy();
            var command = new ImportWinBizDatabaseCommand(list);

            // A fresh GUID folder under the temp path with a year subfolder, which does not exist
            // on disk.
            await command.ExecuteAsync(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString(), "2024"));

            // The preselected parts appear as their integer enum values, in the dialog's item
            // order.
            Assert.Equal("1 3 5", string.Join(" ", offered.Select(t => (int)t)));
            Assert.Equal(expectedOrders, command.ImportOrders);
            // 1 means the first answer was accepted; 2 means the dialog was shown again and the
            // second answer ended it.
            Assert.Equal(expectedDialogs, dialogs.WinBizDialogs);
        }

        [Fact]
        public async Task CashImport_AFileWhoseClientTableCannotBeReadStopsAfterTheError()
        {
            SecurityUserCache.Current = new SecurityUser(new User { RolesMember = (int)Role.Administrator, UserSettings = new List<UserSetting>() }, Guid.Empty, 2024);
            SecurityUserCache.Current.CurrentMandant = new Mandant { MandantNumber = 7 };
            var container = new UnityContainer();
            container.RegisterSingleton<IBusyContentViewModel, BusyContentViewModel>();
            var management = new ManagementViewModel(container);
            // A GUID-named .mdb in the temp folder that is never written, so opening its client
            // table fails.
            var dialogs = new DialogProxy { FileToOpen = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".mdb") };
            DialogService.Current = (IDialogService)dialogs.GetTransparentProxy();

            // The argument is null because the file path comes from OpenFileDialog, which the
            // proxy answers with FileToOpen.
            await new SelectMandantImportFromCashCommand(management.MandantOverviewListViewModel.ActiveMandantOverviewListViewModel).ExecuteAsync(null);

            // The error of the unreadable file is shown, and the import goes no further than that.
            Assert.Contains(dialogs.Calls, c => c == nameof(IDialogService.Confirm) || c == nameof(IDialogService.Alert));
            Assert.DoesNotContain(nameof(IDialogService.ShowCashImportDialog), dialogs.Calls);
            // The busy state must be cleared even though the command stopped on an error.
            Assert.False(management.IsBusy);
        }

        /// <summary>
        /// Stands in for the dialogs: the WinBiz import dialog answers through OnWinBizImport, the file dialog with
        /// FileToOpen, the others answer no or nothing. Calls keeps the name of each dialog asked for.
        /// </summary>
        internal class DialogProxy : RealProxy
        {
            public DialogProxy() : base(typeof(IDialogService))
            {
            }

            public Func<WinBizImportDialogViewModel, bool> OnWinBizImport { get; set; }

            /// <summary>
            /// The proxy never changes this count; only the test's OnWinBizImport handler
            /// increments it.
            /// </summary>
            public int WinBizDialogs { get; set; }

            public string FileToOpen { get; set; }

            /// <summary>
            /// Filled in call order, including calls whose answer is false or null.
            /// </summary>
            public List<string> Calls { get; } = new List<string>();

            /// <summary>
            /// Records the method name, then picks the answer: the WinBiz dialog gets the handler's
            /// result, OpenFileDialog gets FileToOpen, any other bool method gets false, and
            /// everything else gets null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call.MethodName);
                object result = call.MethodName == nameof(IDialogService.ShowWinBizImportDialog)
                    ? OnWinBizImport((WinBizImportDialogViewModel)call.Args[0])
                    : call.MethodName == nameof(IDialogService.OpenFileDialog) ? FileToOpen
                    : ((System.Reflection.MethodInfo)call.MethodBase).ReturnType == typeof(bool) ? false : (object)null;
                // The return message carries no out arguments and reuses the caller's logical call
                // context.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
