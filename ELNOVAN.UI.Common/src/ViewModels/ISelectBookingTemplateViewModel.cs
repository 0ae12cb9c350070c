using System.Windows.Input;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Common.ViewModels
{
    /// <summary>
    /// What the booking-template dialog binds to: the chosen template, the filter text and the two
    /// commands the dialog service sets.
    /// </summary>
    public interface ISelectBookingTemplateViewModel
    {
        BuchungVorlage SelectedBookingTemplate { get; set; }
        string SelectBookingTemplateFilterText { get; set; }
        ICommand SelectBookingTemplateCommand { get; set; }
        ICommand CancelSelectBookingTemplateCommand { get; set; }
    }
}
