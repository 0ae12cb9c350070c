/*
 * Prepares a blank office for the create form. Activation runs the shared setup in the base class
 * and marks the management view busy. It then builds a new Office on a BackgroundWorker, and when
 * the worker completes it hands that office to EditOffice and clears the busy flag.
 */
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Windows.Controls.Data.PropertyGrid;

namespace ELNOVAN.UI.Management.ViewModels.Offices
{
    using System.ComponentModel;

    using ELNOVAN.Common;
    using ELNOVAN.Common.Enums;
    using ELNOVAN.Common.Management;
    using ELNOVAN.UI.Common;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.Extensions;
    using ELNOVAN.UI.Common.Localization;
    using ELNOVAN.UI.Management;
    using ELNOVAN.UI.Management.Commands;
    using ELNOVAN.UI.Management.Commands.Offices;
    using ELNOVAN.UI.Management.Localization;
    using ELNOVAN.UI.Management.ViewModels.Common;

    using log4net;

    public class CreateOfficeViewModel : EditOfficeViewModelBase
    {
        public CreateOfficeViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();

            ManagementViewModel.IsBusy = true;

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (sender, args) =>
                {
                    args.Result = new Office();
                };
            // BackgroundWorker raises this event on the thread that called RunWorkerAsync when
            // that thread has a synchronization context, so EditOffice and IsBusy are set on the
            // UI side.
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
                {
                    var office = args.Result as Office;
                    if (office != null)
                    {
                        EditOffice = office;
                    }

                    // The busy flag is cleared even when no office came back, so the view never
                    // stays locked.
                    ManagementViewModel.IsBusy = false;
                };
            backgroundWorker.RunWorkerAsync();
        }
    }
}
