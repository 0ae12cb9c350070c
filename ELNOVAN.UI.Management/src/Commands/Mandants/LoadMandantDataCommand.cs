/*
 * Loads one page of mandants for the overview list on a background worker. BeforeExecute raises
 * the busy flag, ExecuteAsync runs the service queries on the worker, and ExecuteAsyncCompleted
 * applies the result to the view model and clears the flag. The bool parameter is passed unchanged
 * as the first filter argument of every service call. When SearchForActiveMandant is set, the
 * service first recomputes the page index, and the list query uses that new index. The count query
 * uses the same filters without paging, giving the total across all pages.
 */
namespace ELNOVAN.UI.Management.Commands.Mandants
{
  using ELNOVAN.Common;
  using ELNOVAN.Common.Management;
  using ELNOVAN.CP.Management;
  using ELNOVAN.UI.Common.Base;
  using ELNOVAN.UI.Common.Cache;
  using ELNOVAN.UI.Management.Model;
  using ELNOVAN.UI.Management.ViewModels;
  using ELNOVAN.UI.Management.ViewModels.Mandants;
  using System.Collections.Generic;
  using System.ComponentModel;
  using Telerik.ReportViewer.Common;

  public class LoadMandantDataCommand : BaseBackgroundWorkerCommand
  {
    public MandantOverviewListViewModelBase viewModel;

    public LoadMandantDataCommand(MandantOverviewListViewModelBase viewModel)
    {
      this.viewModel = viewModel;
    }

    /// <summary>
    /// Sets the busy flag, which ExecuteAsyncCompleted clears again whatever the outcome of the
    /// worker.
    /// </summary>
    public override void BeforeExecute(object parameter)
    {
      base.BeforeExecute(parameter);
      // show busy anzeige
      viewModel.ManagementViewModel.IsBusy = true;
    }

    public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
    {
      if (CanExecute(parameter))
      {
        SecurityUser securityUser = SecurityUserCache.Current;

        Management management = new Management();

        // The role and user filters are read through
        // ManagementViewModel.MandantOverviewListViewModel, not directly from viewModel.
        RoleViewModel selectedRole = viewModel.ManagementViewModel.MandantOverviewListViewModel.SelectedRole;
        MandantUserFilterModel selectedUser = viewModel.ManagementViewModel.MandantOverviewListViewModel.SelectedUserFilter;

        int mandantPageIndex = viewModel.MandantPageIndex;
        if (viewModel.SearchForActiveMandant)
        {
          // A positive MandantPageSize selects the current search pattern and page size; otherwise
          // the last ones are used. For example, page size 0 with LastMandantPageSize 50 queries
          // 50 rows using LastMandantListSearchPattern. A role named NoRole becomes a null role
          // filter, and a null selectedUser yields null for the user and false for both
          // filter-type flags.
          mandantPageIndex = management.GetMandantPageIndex(securityUser,
                                               (bool)parameter,
                                                viewModel.MandantPageSize > 0 ? viewModel.MandantListSearchPattern : viewModel.LastMandantListSearchPattern,
                                                viewModel.MandantPageSize > 0 ? viewModel.MandantPageSize : viewModel.LastMandantPageSize,
                                                mandantPageIndex,
                                                selectedRole?.RoleName != Localization.ManagementLocalization.NoRole ? selectedRole?.Role : (Role?)null,
                                                selectedUser?.User,
                                                selectedUser?.FilterType == MandantUserFilterType.UnassociatedMandants,
                                                selectedUser?.FilterType == MandantUserFilterType.OnlyAssignedToMe);
        }

        // Takes the same arguments as the page-index call, with the index possibly replaced above.
        List<ELNOVAN.Common.Management.Mandant> mandantList = management.GetMandants(securityUser,
                                                 (bool)parameter,
                                                 viewModel.MandantPageSize > 0 ? viewModel.MandantListSearchPattern : viewModel.LastMandantListSearchPattern,
                                                 viewModel.MandantPageSize > 0 ? viewModel.MandantPageSize : viewModel.LastMandantPageSize,
                                                 mandantPageIndex,
                                                 selectedRole?.RoleName != Localization.ManagementLocalization.NoRole ? selectedRole?.Role : (Role?)null,
                                                 selectedUser?.User,
                                                 selectedUser?.FilterType == MandantUserFilterType.UnassociatedMandants,
                                                 selectedUser?.FilterType == MandantUserFilterType.OnlyAssignedToMe);

        // Has no page size or index, so the count covers every page that matches the filters.
        int mandantCount = management.GetMandantCount(securityUser,
                                                 (bool)parameter,
                                                 viewModel.MandantPageSize > 0 ? viewModel.MandantListSearchPattern : viewModel.LastMandantListSearchPattern,
                                                 selectedRole?.RoleName != Localization.ManagementLocalization.NoRole ? selectedRole?.Role : (Role?)null,
                                                 selectedUser?.User,
                                                 selectedUser?.FilterType == MandantUserFilterType.UnassociatedMandants,
                                                 selectedUser?.FilterType == MandantUserFilterType.OnlyAssignedToMe);

        // When CanExecute fails, no result is set, and the completion step only clears the busy
        // flag and raises the finished event.
        eventArgs.Result = new LoadMandantDataCommandResult { MandantPageIndex = mandantPageIndex, MandantList = mandantList, MandantCount = mandantCount };
      }
    }

    public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
    {
      // A worker error or a missing result leaves the list, count and page index unchanged.
      if (e.Error == null && e.Result is LoadMandantDataCommandResult result)
      {
        viewModel.MandantCount = result.MandantCount;

        List<Mandant> mandantList = result.MandantList;
        // The list is cleared before it is refilled, so a null or empty result leaves it empty.
        viewModel.MandantList.Clear();
        if (mandantList != null)
        {
          // suche auf leeren Mandanten nur anzeigen wenn Filter nicht aktiv ist
          if (mandantList.Count > 0 || !string.IsNullOrWhiteSpace(viewModel.MandantListSearchPattern))
          {
            foreach (Mandant mandant in mandantList)
            {
              viewModel.MandantList.Add(mandant);
            }
          }
        }

        // DoNotReloadMandantList is true only while the page index is assigned and is reset
        // straight afterwards.
        viewModel.DoNotReloadMandantList = true;
        viewModel.MandantPageIndex = result.MandantPageIndex;
        viewModel.DoNotReloadMandantList = false;
        // gespeicherten aktuellen Mandanten suchen
        Mandant existingCurrentMandant = viewModel.MandantList.Find(m => m.MandantID == SecurityUserCache.Current.CurrentMandantID);
        // The current mandant is reselected only if it appears on the loaded page; otherwise
        // SelectedMandant keeps its previous value.
        if (existingCurrentMandant != null)
        {
          viewModel.SelectedMandant = existingCurrentMandant;
        }
      }
      // hide busy anzeige
      viewModel.ManagementViewModel.IsBusy = false;
      // Raised on every completion, including failed or skipped loads.
      viewModel.RaiseFinishedActivating();
    }

    public override bool CanExecute(object parameter)
    {
      // The parameter must be a bool because ExecuteAsync casts it with (bool) for every service
      // call.
      return SecurityUserCache.Current != null && viewModel != null && parameter is bool;
    }
  }

  /// <summary>
  /// Carries the loaded page, the total count and the effective page index from the worker back to
  /// the completion handler.
  /// </summary>
  public class LoadMandantDataCommandResult
  {
    public List<Mandant> MandantList { get; set; }
    public int MandantCount { get; set; }
    public int MandantPageIndex { get; set; }
  }
}
