using System.Linq;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.Helper
{
    public static class BookingTemplateHelper
    {
        /// <summary>
        /// Fills the current booking of the view model from its selected template: text, amounts,
        /// contra account, and the cost unit and VAT code where the view shows them. The selections
        /// are set through the view model, so it keeps the booking and its selectors in step. Nothing
        /// happens without a template or a booking.
        /// </summary>
        public static void SetBookingTemplate(IAccountViewModelBase viewModel)
        {
            var template = viewModel?.SelectedBookingTemplate;
            var booking = viewModel?.CurrentBooking;
            if (template == null || booking == null)
            {
                return;
            }

            booking.Buchungstext = template.Buchungstext;
            booking.Soll = template.Soll;
            booking.Haben = template.Haben;

            viewModel.SelectedContraAccount = viewModel.AllAccounts.FirstOrDefault(a => a.SachkontoNr == template.Gegenkonto);
            viewModel.SelectedContraAccountNr = template.Gegenkonto;

            if (viewModel.ShowCostUnit)
            {
                viewModel.SelectedCostUnit = viewModel.AllCostUnits.FirstOrDefault(c => c.KostenkontoNr == template.Kostenträger);
                viewModel.SelectedCostUnitNr = template.Kostenträger;
            }

            if (viewModel.ShowVatCode)
            {
                viewModel.SelectedVat = string.IsNullOrEmpty(template.SteuerCode)
                    ? null
                    : viewModel.AllVatCodes.FirstOrDefault(v => v.Code == template.SteuerCode);
            }
        }
    }
}
