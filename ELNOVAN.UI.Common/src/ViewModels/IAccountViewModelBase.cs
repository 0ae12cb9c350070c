/*
 * Contract for a view model that IDialogService.SelectBookingTemplate accepts. It adds to
 * ISelectBookingTemplateViewModel a settable Telerik RadGridView, the current booking, display
 * flags, and pick lists of Sachkonto, Kostenkonto and Mehrwertsteuer entries.
 */
using System;
using System.Collections.ObjectModel;
using ELNOVAN.Common;
using ELNOVAN.Common.Interfaces;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.ViewModels
{
    public interface IAccountViewModelBase : ISelectBookingTemplateViewModel
    {
        RadGridView Grid { get; set; }
        DateTime LastAccountEntryDate { get; }
        bool ShowVatCode { get; }
        bool ShowCostUnit { get; }
        bool SelectFirstEntry { get; }
        bool IsNewBookingTemplateVisible { get; }
        IBooking CurrentBooking { get; }
        /// <summary>
        /// Object selections and their number strings are separate settable members, and the
        /// interface does not tie each pair together.
        /// </summary>
        Sachkonto SelectedContraAccount { get; set; }
        string SelectedContraAccountNr { get; set; }
        Kostenkonto SelectedCostUnit { get; set; }
        string SelectedCostUnitNr { get; set; }
        Mehrwertsteuer SelectedVat { get; set; }
        ObservableCollection<Sachkonto> AllAccounts { get; }
        ObservableCollection<Kostenkonto> AllCostUnits { get; }
        ObservableCollection<Mehrwertsteuer> AllVatCodes { get; }
    }
}
