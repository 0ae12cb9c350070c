/*
 * Contract for the bank selection dialog: a paged, filterable bank list with group, preselection
 * and prefilter values, plus confirm and cancel commands and a FinishedActivating event.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Model;

namespace ELNOVAN.UI.Banking.ViewModels.Hausbank
{
    public interface ISelectBankenstammViewModel
    {
        ObservableCollection<Bankenstamm> BankenstammList { get; }
        Bankenstamm PreselectedBankenstamm { get; set; }
        Bankenstamm SelectedBankenstamm { get; set; }
        ObservableCollection<BankGroup> BankGroupList { get; }
        BankGroup SelectedBankGroup { get; set; }
        int PrefilteredBCNumber { get; set; }
        int PrefilteredFilialID { get; set; }
        string BankenstammFilter { get; set; }
        /// <summary>
        /// PageIndex and PageSize choose the page to load. ItemCount and IsLoading are read-only
        /// here.
        /// </summary>
        int PageIndex { get; set; }
        int PageSize { get; set; }
        int ItemCount { get; }
        bool IsLoading { get; }
        ICommand ConfirmCommand { get; set; }
        ICommand CancelCommand { get; set; }
        /// <summary>
        /// Returns void, so callers cannot await the load; IsLoading is the only exposed way to see
        /// that it is still running.
        /// </summary>
        void LoadBankenstammAsync(bool resetPageIndex);
        event EventHandler FinishedActivating;
    }
}
