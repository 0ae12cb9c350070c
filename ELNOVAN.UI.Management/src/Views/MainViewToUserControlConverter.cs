/*
 * Turns the pair of the current screen value and the management view model into a fresh view for
 * that screen. Convert checks both inputs and, for each screen value, picks the view type and the
 * matching child view model. View sets that view model as DataContext. A new control is created on
 * every conversion, while the view models are taken from the management view model. Conversion
 * back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.Views.Mandants;
using ELNOVAN.UI.Management.Views.Offices;
using ELNOVAN.UI.Management.Views.Reporting;
using ELNOVAN.UI.Management.Views.TransitoryPostings;
using ELNOVAN.UI.Management.Views.UserAlarms;
using ELNOVAN.UI.Management.Views.UserGroups;
using ELNOVAN.UI.Management.Views.Users;

namespace ELNOVAN.UI.Management.Views
{
    /// <summary>
    /// The view switch of the administration area: from MainView (first value) and the
    /// ManagementViewModel (second value) it builds the view of the screen, bound to the child
    /// view model of that screen. None and unknown screens show nothing.
    /// </summary>
    public class MainViewToUserControlConverter : IMultiValueConverter
    {
        /// <summary>
        /// A multi-binding calls this again whenever either bound value changes, such as a MainView
        /// switch, and each call builds a new control.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A wrong count or type, such as a second value that is not a ManagementViewModel,
            // gives null instead of an exception.
            if (values.Length < 2 || !(values[0] is MainViewType mainView) || !(values[1] is ManagementViewModel vm))
            {
                return null;
            }

            // Several screen values share a view type: create and edit use one edit view each, and
            // the seven reports all use ReportingView, told apart only by the view model given.
            switch (mainView)
            {
                case MainViewType.MandantOverviewList:
                    return View(new MandantOverviewListView(), vm.MandantOverviewListViewModel);
                case MainViewType.NoMandantFoundView:
                    return View(new NoMandantView(), vm.NoMandantViewModel);
                // Example: CreateMandantView and EditMandantView both build an EditMandantView;
                // the first binds it to CreateMandantViewModel, the second to
                // EditMandantViewModel.
                case MainViewType.CreateMandantView:
                    return View(new EditMandantView(), vm.CreateMandantViewModel);
                case MainViewType.EditMandantView:
                    return View(new EditMandantView(), vm.EditMandantViewModel);
                case MainViewType.UsersOverviewList:
                    return View(new UsersOverviewListView(), vm.UsersOverviewListViewModel);
                case MainViewType.CreateUserView:
                    return View(new EditUserView(), vm.CreateUserViewModel);
                case MainViewType.EditUserView:
                    return View(new EditUserView(), vm.EditUserViewModel);
                case MainViewType.UserGroupsOverview:
                    return View(new UserGroupsOverviewView(), vm.UserGroupsOverviewViewModel);
                case MainViewType.CreateUserGroup:
                    return View(new EditUserGroupView(), vm.CreateUserGroupViewModel);
                case MainViewType.EditUserGroup:
                    return View(new EditUserGroupView(), vm.EditUserGroupViewModel);
                case MainViewType.UserAlarmsOverview:
                    return View(new UserAlarmsOverviewView(), vm.UserAlarmsOverviewViewModel);
                case MainViewType.CreateUserAlarm:
                    return View(new EditUserAlarmView(), vm.CreateUserAlarmViewModel);
                case MainViewType.EditUserAlarm:
                    return View(new EditUserAlarmView(), vm.EditUserAlarmViewModel);
                case MainViewType.OfficesOverviewList:
                    return View(new OfficesOverviewListView(), vm.OfficesOverviewListViewModel);
                case MainViewType.CreateOfficeView:
                    return View(new EditOfficeView(), vm.CreateOfficeViewModel);
                case MainViewType.EditOfficeView:
                    return View(new EditOfficeView(), vm.EditOfficeViewModel);
                case MainViewType.TransitoryPostingsOverview:
                    return View(new TransitoryPostingsOverviewView(), vm.TransitoryPostingsOverviewViewModel);
                // The new screen is bound to TransitoryPostingsNewViewModel, not to the edit view
                // model the overview fills with the selected template.
                case MainViewType.TransitoryPostingsNew:
                    return View(new TransitoryPostingsEditView(), vm.TransitoryPostingsNewViewModel);
                case MainViewType.TransitoryPostingsEdit:
                    return View(new TransitoryPostingsEditView(), vm.TransitoryPostingsEditViewModel);
                case MainViewType.OfficesOverviewReporting:
                    return View(new ReportingView(), vm.OfficesOverviewReportingViewModel);
                case MainViewType.UsersOverviewReporting:
                    return View(new ReportingView(), vm.UsersOverviewReportingViewModel);
                case MainViewType.MandantsOverviewReporting:
                    return View(new ReportingView(), vm.MandantsOverviewReportingViewModel);
                case MainViewType.AppsUsagesReporting:
                    return View(new ReportingView(), vm.AppsUsagesReportingViewModel);
                case MainViewType.TreuhandstelleAppsUsageInvoiceReporting:
                    return View(new ReportingView(), vm.TreuhandstelleAppsUsageInvoiceReportingViewModel);
                case MainViewType.ManagementOverviewReporting:
                    return View(new ReportingView(), vm.ManagementOverviewReportingViewModel);
                case MainViewType.ExportBuchungRunReporting:
                    return View(new ReportingView(), vm.ExportBuchungRunReportingViewModel);
                // A screen value with no case here shows an empty area rather than an error.
                default:
                    return null;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding must be one-way; writing back would throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The DataContext is set before the control is returned, so its bindings resolve against
        /// the child view model from the start instead of a DataContext it would otherwise inherit.
        /// </summary>
        private static UserControl View(UserControl view, object viewModel)
        {
            view.DataContext = viewModel;
            return view;
        }
    }
}
