/*
 * Sets up the screen for creating a delivery. On each activation it starts a new, empty Lieferung
 * and clears the account and cost-unit fields for the mediation, charge and in-favor sides. It
 * then preselects the mediation account with number 1090, but only when that number is among the
 * active nominal accounts.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery
{
	public class DeliveryCreateViewModel : DeliveryEditBaseViewModel
	{
		#region constructors

		public DeliveryCreateViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
			: base(betriebsdatenViewModel)
		{
		}

		#endregion

		#region override methods

		public override void Activated()
		{
			base.Activated();

			// Neue Lieferung anlegen
			DeliveryEntry = new ELNOVAN.Common.Betriebsdaten.Lieferung();

			// The mediation fields are cleared first, so they stay empty when no active account
			// has number 1090, rather than keeping a choice from an earlier visit.
			AccountTextForMediation = string.Empty;
			SelectedAccountForMediation = null;
			SelectedAccountNrForMediation = string.Empty;

			// Default-Wert für Vermittlungskonto auf 1090 einstellen
			var account = AccountsCache.AllActiveNominalAccounts.Find(v => v.KontoNr == "1090");
			if (null != account)
			{
				AccountTextForMediation = account.Description;
				SelectedAccountForMediation = account;
				SelectedAccountNrForMediation = account.KontoNr;
			}

			AccountTextToCharge = string.Empty;
			SelectedAccountToCharge = null;
			SelectedCostUnitToCharge = null;
			SelectedAccountNrToCharge = string.Empty;
			SelectedCostUnitNrToCharge = string.Empty;
			CostUnitTextToCharge = string.Empty;

			AccountTextInFavor = string.Empty;
			SelectedAccountInFavor = null;
			SelectedCostUnitInFavor = null;
			SelectedAccountNrInFavor = string.Empty;
			SelectedCostUnitNrInFavor = string.Empty;
			CostUnitTextInFavor = string.Empty;
		}

		#endregion
	}
}
