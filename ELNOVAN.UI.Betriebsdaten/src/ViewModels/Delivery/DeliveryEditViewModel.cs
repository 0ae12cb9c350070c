/*
 * Sets up the screen for editing an existing delivery that was already assigned to DeliveryEntry.
 * After the base activation, it takes the account and cost-unit numbers stored on the entry and
 * looks up the matching objects for the mediation, charge and in-favor sides. Each stored number
 * is copied to its number field as it is, even when no object matches and the selection stays
 * null.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery
{
	public class DeliveryEditViewModel : DeliveryEditBaseViewModel
	{
		#region constructors

		public DeliveryEditViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
			: base(betriebsdatenViewModel)
		{
		}

		#endregion

		#region override methods

		public override void Activated()
		{
			base.Activated();

			// With no entry assigned, all selections keep whatever values they held before.
			if (null != DeliveryEntry)
			{
				// bind used accounts and cost units to controller model
				SelectedAccountForMediation = AllAccounts.Find(a => a.KontoNr == DeliveryEntry.VermittlungsKonto);
				SelectedAccountNrForMediation = DeliveryEntry.VermittlungsKonto;

				SelectedAccountToCharge = AllAccounts.Find(a => a.KontoNr == DeliveryEntry.Konto1);
				SelectedAccountNrToCharge = DeliveryEntry.Konto1;

				SelectedCostUnitToCharge = AllCostUnits.Find(c => c.KontoNr == DeliveryEntry.Kostenkonto1);
				SelectedCostUnitNrToCharge = DeliveryEntry.Kostenkonto1;

				SelectedAccountInFavor = AllAccounts.Find(a => a.KontoNr == DeliveryEntry.Konto2);
				SelectedAccountNrInFavor = DeliveryEntry.Konto2;

				SelectedCostUnitInFavor = AllCostUnits.Find(c => c.KontoNr == DeliveryEntry.Kostenkonto2);
				SelectedCostUnitNrInFavor = DeliveryEntry.Kostenkonto2;
			}
		}

		#endregion
	}
}
